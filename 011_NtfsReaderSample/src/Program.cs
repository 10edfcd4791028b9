/*
 * Runs as a console tool that records file and folder permissions (ACLs) from a set of drives into
 * SQLite databases through SystemBackupACL and packs them into one metadata archive, or rebuilds
 * NTFS reader data for those drives. Main reads four arguments, picks a status file from the
 * operation name and loads the drive lists. It then dispatches to ProcessDrivesForBitMapError,
 * UpdateForIncrementalBackup or UpdateOnlyACLintoDB. All of these share the static util logger,
 * the two drive dictionaries, statusPath and zipFilePath, so Main must set them before any other
 * method runs. NTFS drives are read with NtfsReader, and other drives are walked recursively with
 * the Win32 FindFirstFile/FindNextFile calls. The outcome is reported as SUCCESS or FAILURE in the
 * status file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.IO.Filesystem.Ntfs;
using System.Diagnostics;
using IDComponent.BackupRestore;
using System.Runtime.InteropServices;
using IDComponent.Utility;

namespace NtfsReaderSample
{
    /// <summary>
    /// Sequential layout keeps the fields in the order FindFirstFile and FindNextFile fill them;
    /// the two names are marshalled as fixed inline character buffers of 260 and 14 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    struct WIN32_FIND_DATA
    {
        /// <summary>
        /// Bit flags for the entry; EnumerateSubFolders tests the FileAttributes.Directory bit here
        /// to tell folders from files.
        /// </summary>
        public uint dwFileAttributes;
        public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
        /// <summary>
        /// The file size is split into two 32-bit halves: size = high * 2^32 + low, so high 1 and
        /// low 5 give 4294967301 bytes.
        /// </summary>
        public uint nFileSizeHigh;
        public uint nFileSizeLow;
        public uint dwReserved0;
        public uint dwReserved1;
        /// <summary>
        /// Holds only the entry's own name, not its path, so callers prepend the folder they
        /// searched.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string cFileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
        public string cAlternateFileName;
    }
    /// <summary>
    /// Entry point and helpers; every member is static and works on the shared fields below.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Stays null until Main constructs it, and every method logs through it, so no method may
        /// run before that step in Main.
        /// </summary>
        private static IDComponent.Utility.Util util = null;

        /// <summary>
        /// Returns a search handle and fills findData with the first match, or returns the value -1
        /// when nothing can be listed.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr FindFirstFile(string lpFileName, ref WIN32_FIND_DATA lpFindFileData);

        /// <summary>
        /// Fills findData with the next match and returns false once the listing is exhausted or
        /// fails.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool FindNextFile(IntPtr hFindFile, ref WIN32_FIND_DATA lpFindFileData);

        /// <summary>
        /// Releases the handle returned by FindFirstFile.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool FindClose(IntPtr hFindFile);

        /// <summary>
        /// NTFS drives keyed by the single drive letter from globalpath.txt, with the line's first
        /// field as the value; NtfsReader and the ACL calls read from that value path.
        /// </summary>
        static Dictionary<string, string> driveList = new Dictionary<string, string>();
        /// <summary>
        /// Same key and value shape as driveList, for drives whose reported format is not NTFS.
        /// </summary>
        static Dictionary<string, string> nonNTFSdriveList = new Dictionary<string, string>();
        /// <summary>
        /// Set by Main only for the three known operation names; every FAILURE or SUCCESS write
        /// goes to this path.
        /// </summary>
        static string statusPath = string.Empty;
        /// <summary>
        /// Archive that collects the databases, placed in the folder of the database path.
        /// </summary>
        static string zipFilePath = string.Empty;
        /// <summary>
        /// Expects args as: database path, data folder, destination folder, operation name.
        /// </summary>
        static void Main(string[] args)
        {
            string dbPath = string.Empty;//path to db
            string driveListTxtFilePath = string.Empty;
            string embDataPath = string.Empty;
            string operation = string.Empty;
            string localPath = string.Empty;
            string destPath = string.Empty;
            try
            {
                // A trailing backslash is added so later paths can be appended directly.
                localPath = IDComponent.Utility.Util.GetLocalPath();
                if (!localPath.EndsWith("\\"))
                {
                    localPath = localPath + "\\";
                }

                // With fewer than four arguments the program ends without logging or writing any
                // status file.
                if (args.Length == 0 || args.Length < 4)//no arguments passed
                {
                    return;
                }
                dbPath = args[0];
                embDataPath = args[1];
                destPath = args[2];
                operation = args[3];
                // Each line of this file maps a path to a drive letter; PopulateDriveList parses
                // it.
                driveListTxtFilePath = embDataPath + "\\globalpath.txt";
                //Filepath for staus and error
                if (operation.Equals("PROCESSBITMAPERROR"))
                {
                    // Each operation gets its own status file name inside the destination folder,
                    // so callers can check each one separately.
                    statusPath = destPath + "\\ntfsReaderProcessError.txt";
                }
                else if (operation.Equals("UPDATE"))
                {
                    statusPath = destPath + "\\ntfsReaderSync.txt";
                }
                else if (operation.Equals("UPDATEACL"))
                {
                    statusPath = destPath + "\\ntfsReaderSyncComplete.txt";
                }
                // Example: a dbPath of C:\data\main.db gives C:\data\, and then zipFilePath is
                // C:\data\IBMetadata.dat.
                string zipFileFolder = Path.GetDirectoryName(dbPath);
                if (!zipFileFolder.EndsWith("\\"))
                {
                    zipFileFolder = zipFileFolder + "\\";
                }
                zipFilePath = zipFileFolder + "IBMetadata.dat";
                destPath.Split(new string[] { "IBCOMMON" }, StringSplitOptions.RemoveEmptyEntries);
                // Logging works only from this point on, which is why it comes before
                // PopulateDriveList and every operation.
                util = new IDComponent.Utility.Util(localPath, embDataPath);
                util.Write_SystemBkpRestrTrace("NtfsReader: Launched", Util.Operation.None);
                // Runs before any operation because all of them iterate driveList and
                // nonNTFSdriveList.
                PopulateDriveList(driveListTxtFilePath);

                // The bitmap operation is checked before the archive test below, so it runs even
                // when no archive exists yet.
                if (operation.Equals("PROCESSBITMAPERROR"))
                {
                    ProcessDrivesForBitMapError();
                    File.WriteAllText(statusPath, "SUCCESS");
                    util.Write_SystemBkpRestrTrace("NtfsReader:ProcessDrivesForBitMapError: Exited", Util.Operation.None);
                    return;
                }

                // Both update operations read or extend the archive, so they are refused when it
                // is absent.
                if (!File.Exists(zipFilePath))
                {
                    File.WriteAllText(statusPath, "FAILURE");
                    util.Write_SystemBkpRestrTrace("NtfsReader: File does not exist:" + zipFilePath, Util.Operation.None);
                    Thread.Sleep(500);
                    return;
                }

                // destPath is passed as the method's embDataPath parameter.
                if (operation.Equals("UPDATE"))
                {
                    UpdateForIncrementalBackup(dbPath, destPath);
                }
                else if (operation.Equals("UPDATEACL"))
                {
                    // The data folder goes in as the first argument, and destPath becomes the
                    // folder that holds the per-drive list files.
                    UpdateOnlyACLintoDB(embDataPath, dbPath, destPath);
                }
                // Reached only when the chosen operation returns without throwing.
                File.WriteAllText(statusPath, "SUCCESS");
                util.Write_SystemBkpRestrTrace("NtfsReader: Exited", Util.Operation.None);
                Thread.Sleep(500);
            }
            catch (Exception e)
            {
                // Any exception from the steps above ends here; helpers that rethrow have usually
                // written FAILURE already.
                File.WriteAllText(statusPath, "FAILURE");
                util.Write_SystemBkpRestrTrace("NtfsReader:" + e.Message.ToString(), Util.Operation.None);
            }
        }

        #region methods

        /// <summary>
        /// Parses lines of the form path#letter. A line counts only when its second field is
        /// exactly one character; it is then put in driveList or nonNTFSdriveList by the drive's
        /// reported format. A line without '#' or a repeated letter throws, which writes FAILURE
        /// and rethrows to Main.
        /// </summary>
        public static void PopulateDriveList(string snapshotGlobalPath)
        {
            util.Write_SystemBkpRestrTrace("NtfsReader : Entering PopulateDriveList", Util.Operation.None);
            try
            {
                string line;
                // The reader is closed only after the loop finishes normally.
                StreamReader file = new StreamReader(snapshotGlobalPath);
                while ((line = file.ReadLine()) != null)
                {
                    // Example: "S:\copy#C" splits into "S:\copy" and "C", giving key C and value
                    // S:\copy.
                    string[] ArrLocation = line.Split('#');
                    if (!string.IsNullOrEmpty(ArrLocation[1]) && ArrLocation[1].Length == 1)
                    {
                        // The format is looked up from the drive letter alone, not from the path
                        // in the first field.
                        if (util.GetDriveFormat(ArrLocation[1]).Equals("NTFS"))//NTFS
                        {
                            driveList.Add(ArrLocation[1], ArrLocation[0]);
                        }
                        else//For FAT drives
                        {
                            nonNTFSdriveList.Add(ArrLocation[1], ArrLocation[0]);
                        }
                    }
                }

                file.Close();
            }
            catch (Exception e)
            {
                // Records FAILURE here as well, since Main's own catch writes the same status
                // after the rethrow.
                util.Write_SystemBkpRestrTrace("NtfsReader:PopulateDriveList :" + e.Message.ToString(), Util.Operation.None);
                File.WriteAllText(statusPath, "FAILURE");
                throw;
            }
            util.Write_SystemBkpRestrTrace("NtfsReader : Exiting PopulateDriveList", Util.Operation.None);
        }

        /// <summary>
        /// Resets the database flags, reads every NTFS drive through NtfsReader.GetNodes in insert
        /// mode, walks every other drive with EnumerateFATFiles, then commits and disposes. Unlike
        /// the other operations it logs exceptions and does not rethrow.
        /// </summary>
        public static void InsertForFullBackup(string dbPath, string embDataPath)
        {
            try
            {
                SystemBackupACL systemBackupACL = SystemBackupACL.GetInstance(dbPath, "");
                systemBackupACL.SetInitialFlagsForUpdate();
                // Start capturing all the current ACL permissions.
                foreach (KeyValuePair<string, string> item in driveList)
                {
                    if (!string.IsNullOrEmpty(item.Value))
                    {
                        // Sends Trace output to the console while NtfsReader runs.
                        Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
                        // Last argument false: the reader is built for node retrieval, and
                        // GetNodes then writes the nodes into dbPath.
                        NtfsReader ntfsDrive = new NtfsReader(@item.Key, item.Value, RetrieveMode.Minimal, false);
                        ntfsDrive.GetNodes(item.Value, dbPath, true);
                    }
                }
                foreach (KeyValuePair<string, string> fatItem in nonNTFSdriveList)//For FAT
                {
                    if (!string.IsNullOrEmpty(fatItem.Value) && !string.IsNullOrEmpty(fatItem.Value))
                    {
                        EnumerateFATFiles(fatItem.Key, fatItem.Value, dbPath, embDataPath);
                    }
                }
                // Commit comes before DisposeItems so the pending writes are stored before the
                // database objects are released.
                systemBackupACL.CommitAll();
                systemBackupACL.DisposeItems();
            }
            catch (Exception e)
            {
                util.Write_SystemBkpRestrTrace("NtfsReader:InsertForFullBackup :" + e.Message.ToString(), Util.Operation.None);
            }
        }

        #region ProcessDrivesForBitMapError
        /// <summary>
        /// To process all the drives for NTFS ReaderDB recreation
        /// </summary>
        public static void ProcessDrivesForBitMapError()
        {
            // Builds an NtfsReader for each NTFS drive with its last argument set to true and
            // calls nothing else on it, so the constructor does the work. The first failure stops
            // the loop.
            util.Write_SystemBkpRestrTrace("NtfsReader : ***Entering ProcessDrivesForBitMapError***", Util.Operation.None);
            // Tracks the drive being processed so the error text can name the drive that failed.
            string recreateDrive = string.Empty;
            try
            {
                foreach (KeyValuePair<string, string> item in driveList)
                {
                    recreateDrive = item.Key;
                    if (!string.IsNullOrEmpty(item.Value))
                    {
                        util.Write_SystemBkpRestrTrace("NtfsReader:ProcessDrivesForBitMapError: Enumerating MFT records for drive:" + item.Key, Util.Operation.None);
                        NtfsReader ntfsDrive = new NtfsReader(item.Key, item.Value, RetrieveMode.Minimal, true);
                    }
                }
            }
            catch (Exception e)
            {
                // For a "No Bitmap Data" failure, a second file named after the status path plus
                // "_error.txt" is written with a readable message, for example
                // ntfsReaderProcessError.txt_error.txt.
                if (e.Message.Contains("No Bitmap Data"))
                { File.WriteAllText((statusPath + "_error.txt"), "No bitmap data available for the drive:" + recreateDrive + ". Please run the ‘chkdsk’ command on logical drives (NTFS) to perform an incremental scan."); }
                File.WriteAllText(statusPath, "FAILURE");
                util.Write_SystemBkpRestrTrace("NtfsReader:ProcessDrivesForBitMapError *:" + e.Message.ToString(), Util.Operation.None);
                throw;
            }
            util.Write_SystemBkpRestrTrace("NtfsReader : ***Exiting ProcessDrivesForBitMapError***", Util.Operation.None);
        }
        #endregion

        #region UpdateForIncrementalBackup
        /// <summary>
        /// This method update the sqlite db used in forensic data collection
        /// </summary>
        public static void UpdateForIncrementalBackup(string dbPath, string embDataPath)
        {
            util.Write_SystemBkpRestrTrace("NtfsReader : ***Entering UpdateForIncrementalBackup***", Util.Operation.None);
            SystemBackupACL systemBackupACL = null;
            string recreateDrive = string.Empty;
            try
            {
                // Example: C:\data\main.db becomes C:\data\main.db_NTFS, a separate database just
                // for the NTFS drives.
                string ntfsDBPath = dbPath + "_NTFS";
                systemBackupACL = SystemBackupACL.GetInstance(ntfsDBPath, "");
                //Start capturing all the current ACL permissions from NTFS volume (sqlite)
                foreach (KeyValuePair<string, string> item in driveList)
                {
                    recreateDrive = item.Key;
                    if (!string.IsNullOrEmpty(item.Value))
                    {
                        util.Write_SystemBkpRestrTrace("NtfsReader : Enumerating MFT records for drive:" + item.Key, Util.Operation.None);
                        NtfsReader ntfsDrive = new NtfsReader(item.Key, item.Value, RetrieveMode.Minimal, false);
                        // Last argument false, where InsertForFullBackup passes true, selects the
                        // update path of GetNodes.
                        ntfsDrive.GetNodes(item.Value, ntfsDBPath, false);
                    }
                }
                // Database objects are released before zipping so the file can be read and added
                // to the archive.
                systemBackupACL.DisposeItems();
                if (File.Exists(ntfsDBPath))
                {
                    EntireMachineBackupProcessManager embBackupProcessManager = new EntireMachineBackupProcessManager();
                    util.Write_SystemBkpRestrTrace("UpdateForIncrementalBackup:EMBdbZipPath::" + zipFilePath + " ::EMBdbPath::" + ntfsDBPath, Util.Operation.None);
                    // Adds the NTFS database file to the shared archive.
                    embBackupProcessManager.DotNetZipFile(zipFilePath, ntfsDBPath);
                }
                else
                {
                    // This return skips the whole non-NTFS section below.
                    File.WriteAllText(statusPath, "FAILURE");
                    util.Write_SystemBkpRestrTrace("NtfsReader:UpdateForIncrementalBackup:NTFSDB does not exist:" + ntfsDBPath, Util.Operation.None);
                    return;
                }


                // Runs only when non-NTFS drives exist; both temporary databases are deleted only
                // inside this branch, after they have been zipped.
                if (nonNTFSdriveList.Count > 0)
                {
                    // Same suffix scheme as the NTFS database: main.db becomes main.db_FAT.
                    string fatDBPath = dbPath + "_FAT";
                    systemBackupACL = SystemBackupACL.GetInstance(fatDBPath, "");
                    foreach (KeyValuePair<string, string> item in nonNTFSdriveList)//For FAT
                    {
                        //Start comparing ACL permissions from FAT volume (snapshot) and sqlite
                        if (!string.IsNullOrEmpty(item.Value))
                        {
                            // isUpdate true is passed down through EnumerateFATFiles to
                            // EnumerateSubFolders.
                            EnumerateFATFiles(item.Key, item.Value, fatDBPath, embDataPath, true);
                        }
                    }
                    // Releases the FAT database so it can be zipped and then deleted.
                    systemBackupACL.DisposeItems();
                    if (File.Exists(fatDBPath))
                    {
                        EntireMachineBackupProcessManager embBackupProcessManager = new EntireMachineBackupProcessManager();
                        util.Write_SystemBkpRestrTrace("UpdateForIncrementalBackup:EMBdbZipPath::" + zipFilePath + " ::EMBdbPath::" + fatDBPath, Util.Operation.None);
                        embBackupProcessManager.DotNetZipFile(zipFilePath, fatDBPath);
                    }
                    else
                    {
                        File.WriteAllText(statusPath, "FAILURE");
                        util.Write_SystemBkpRestrTrace("NtfsReader:UpdateForIncrementalBackup:FATDB does not exist:" + fatDBPath, Util.Operation.None);
                    }

                    // DeleteFileEx returns false when the file could not be removed; that case is
                    // only logged.
                    if (File.Exists(fatDBPath))//File.Exist-it means first delete call has failed
                    {
                        if (!(IDComponent.Utility.Util.DeleteFileEx(fatDBPath)))
                        {
                            util.Write_SystemBkpRestrTrace("NtfsReader:UpdateForIncrementalBackup:FATDB exist even after final delete:" + fatDBPath, Util.Operation.None);
                        }
                    }

                    if (File.Exists(ntfsDBPath))//File.Exist-it means first delete call has failed
                    {
                        if (!(IDComponent.Utility.Util.DeleteFileEx(ntfsDBPath)))
                        {
                            util.Write_SystemBkpRestrTrace("NtfsReader:UpdateForIncrementalBackup:NTFSDB exist even after final delete:" + ntfsDBPath, Util.Operation.None);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (e.Message.Contains("No Bitmap Data"))
                { File.WriteAllText((statusPath + "_error.txt"), "No bitmap data available for the drive:" + recreateDrive + ". Please run the ‘chkdsk’ command on logical drives (NTFS) to perform an incremental scan."); }
                File.WriteAllText(statusPath, "FAILURE");
                util.Write_SystemBkpRestrTrace("NtfsReader:UpdateForIncrementalBackup :" + e.Message.ToString(), Util.Operation.None);
                throw;
            }
            finally
            {
                // Runs on success, early return and exception alike; it disposes whichever
                // SystemBackupACL instance was assigned last and reports a missing archive.
                util.Write_SystemBkpRestrTrace("***NtfsReader : Exiting UpdateForIncrementalBackup***", Util.Operation.None);
                //Dispose SQLite Objects
                if (systemBackupACL != null)
                {
                    systemBackupACL.DisposeItems();
                }
                if (!File.Exists(zipFilePath))
                {
                    util.Write_SystemBkpRestrTrace("UpdateForIncrementalBackup: NTFSReader-DB does not exist:" + zipFilePath, Util.Operation.None);
                }
            }
        }
        #endregion

        #region UpdateOnlyACLintoDB
        /// <summary>
        /// Unpacks the main database from the archive and adds ACL rows for every path listed in
        /// the per-drive files and for each drive root. It then commits, zips the database back
        /// into the archive and deletes the unpacked copy.
        /// </summary>
        public static void UpdateOnlyACLintoDB(string ApplicationStartupPath, string dbPath, string embDataPath)
        {
            // The folder gets a trailing backslash because UnzipMainDB is given it as the target
            // directory.
            string dbFolder = Path.GetDirectoryName(dbPath);
            if (!dbFolder.EndsWith("\\"))
            {
                dbFolder = dbFolder + "\\";
            }

            util.Write_SystemBkpRestrTrace("NtfsReader : ***Entering UpdateOnlyACLintoDB***", Util.Operation.None);
            EntireMachineBackupProcessManager globalFileManager = new EntireMachineBackupProcessManager();
            util.Write_SystemBkpRestrTrace("UpdateOnlyACLintoDB:EMBdbZipPath::" + zipFilePath, Util.Operation.None);
            // The entry name is extracted into dbFolder, and the code then expects it to appear at
            // dbPath.
            globalFileManager.UnzipMainDB("IBMetadata_db.dat", zipFilePath, dbFolder);

            // This check sits outside the try, so a missing database returns after writing FAILURE
            // and does not rethrow.
            if (!File.Exists(dbPath))
            {
                File.WriteAllText(statusPath, "FAILURE");
                util.Write_SystemBkpRestrTrace("UpdateOnlyACLintoDB:UnzipMainDB::File does not exist" + dbPath, Util.Operation.None);
                return;
            }
            SystemBackupACL systemBackupACL = null;
            try
            {
                // Opens the database with a transaction so that all rows added in the loops are
                // committed together at CommitAll.
                systemBackupACL = SystemBackupACL.GetInstance(dbPath, embDataPath);
                systemBackupACL.BeginTransaction();
                foreach (KeyValuePair<string, string> item in driveList)
                {
                    if (!string.IsNullOrEmpty(item.Value))
                    {
                        // The list folder is embDataPath with the drive letter appended and no
                        // separator, for example D:\dest plus C gives D:\destC; each file in it
                        // holds one path per line.
                        string drive1 = item.Key;
                        // Directory enumeration.
                        foreach (string sFile in Directory.EnumerateFiles(embDataPath + drive1))
                        {
                            string myLine = string.Empty;
                            using (StreamReader file = new StreamReader(sFile))
                            {
                                while ((myLine = file.ReadLine()) != null)
                                {
                                    string sFileName = myLine;
                                    // Example with key C and value S:\: the line C:\a\b.txt gives
                                    // S:\a\b.txt, the path actually read.
                                    string sFileNameOrg = sFileName.Replace(item.Key + ":" + "\\", item.Value);
                                    // Maps the same line back to the drive-letter form, so
                                    // S:\a\b.txt becomes C:\a\b.txt; both forms are stored with
                                    // the ACL.
                                    string sFileNameBitMap = sFileName.Replace(item.Value, item.Key + ":" + "\\");
                                    long lTotalFileSize = 0;
                                    // Chooses whether the entry is stored as a directory or as a
                                    // file; the size output is not used here.
                                    bool bIsDir = util.IsDirectory(sFileNameOrg, false, ref lTotalFileSize);
                                    if (bIsDir)
                                    {
                                        systemBackupACL.AddAcl_directory(sFileNameOrg, sFileNameBitMap, 1);
                                    }
                                    else
                                    {
                                        systemBackupACL.AddAcl_forfile(sFileNameOrg, sFileNameBitMap, 1);
                                    }

                                }
                                file.Close();
                            }
                        }
                    }
                    // Runs for every drive in driveList, including those whose value is empty, and
                    // stores an ACL row for the drive root.
                    string drive = item.Key + ":" + "\\";
                    systemBackupACL.AddAcl_directory(item.Value, drive, 1);
                }
                // Commits every row added in the loops above in one step.
                systemBackupACL.CommitAll();
                systemBackupACL.DisposeItems();

                ////ZIP INTO mainDB to include updated ACL
                if (File.Exists(dbPath))
                {
                    util.Write_SystemBkpRestrTrace("UpdateForIncrementalBackup:Zipping maindb EMBdbZipPath::" + dbPath, Util.Operation.None);
                    // Writes the updated database back into the archive before the local copy is
                    // removed.
                    globalFileManager.DotNetZipFile(zipFilePath, dbPath);
                }
                // A failed delete is logged only; by this point the archive already holds the
                // database.
                try
                {
                    if (File.Exists(dbPath))
                    {
                        Thread.Sleep(10);
                        File.Delete(dbPath);
                        util.Write_SystemBkpRestrTrace("NtfsReader:UpdateOnlyACLintoDB Successfully deleted the mainDB in second delete call", Util.Operation.None);
                    }

                }
                catch (Exception de)
                {
                    util.Write_SystemBkpRestrTrace("NtfsReader:UpdateOnlyACLintoDB Exception in Deleting :" + de.Message.ToString(), Util.Operation.None);
                }
            }
            catch (Exception e)
            {
                File.WriteAllText(statusPath, "FAILURE");
                util.Write_SystemBkpRestrTrace("NtfsReader:UpdateOnlyACLintoDB :" + e.Message.ToString(), Util.Operation.None);
                throw;
            }
            finally
            {
                util.Write_SystemBkpRestrTrace("NtfsReader : ***Exiting UpdateOnlyACLintoDB***", Util.Operation.None);
                //Dispose SQLite Objects
                if (systemBackupACL != null)
                {
                    systemBackupACL.DisposeItems();
                }
                //Update  IBMetadata.embdata
                if (!File.Exists(zipFilePath))
                {
                    util.Write_SystemBkpRestrTrace("UpdateOnlyACLintoDB: NTFSReader-DB does not exist:" + zipFilePath, Util.Operation.None);
                }
            }
        }
        #endregion

        #region For non-NTFS Drives
        /// <summary>
        /// This function is for non - NTFS Drives (FAT).
        /// Traverses each drive for all the Directories/SubFolders. 
        /// </summary>
        /// <param name="drive">Path of the drive selected.</param>
        /// <param name="orgDrive">From drive scanning</param>
        /// <param name="isUpdate">If true -then update NonNTFSSBAClDB Else -  InSert.</param>
        public static void EnumerateFATFiles(string drive, string orgDrive, string dbPath, string embDataPath, bool isUpdate = false)
        {
            // Starts a transaction, stores the root folder's ACL and recurses through every
            // subfolder, then commits all rows. Errors are logged and rethrown.
            util.Write_SystemBkpRestrTrace("NtfsReader : Entering EnumerateFATFiles", Util.Operation.None);
            try
            {
                SystemBackupACL systemBackupACL = SystemBackupACL.GetInstance(dbPath, embDataPath);
                Console.WriteLine("Current Time: " + DateTime.Now.ToString("h:mm:ss tt"));
                //Start updating ACL
                drive = drive + ":" + "\\";
                // In this ordinary string literal "\\\\" is two backslash characters, so a value
                // of S: becomes S:\\.
                orgDrive = orgDrive + "\\\\";
                systemBackupACL.BeginTransaction();
                // The root is added explicitly because EnumerateSubFolders stores only the entries
                // found inside a folder, not the folder itself.
                systemBackupACL.AddAcl_directory(orgDrive, drive, 1);
                EnumerateSubFolders(drive, orgDrive, systemBackupACL, isUpdate);

                // Nothing is committed if the walk throws, since the exception skips this line.
                systemBackupACL.CommitAll();
            }
            catch (Exception e)
            {
                util.Write_SystemBkpRestrTrace("NtfsReader:EnumerateFATFiles :" + e.Message.ToString(), Util.Operation.None);
                throw;
            }
            util.Write_SystemBkpRestrTrace("NtfsReader : Exiting EnumerateFATFiles", Util.Operation.None);
        }

        /// <summary>
        /// Lists one folder with FindFirstFile/FindNextFile and stores an ACL row for each entry,
        /// pairing the path on the read drive with the path under OriPath. It recurses into
        /// subfolders that are not junctions. Exceptions are logged and swallowed, so a failure in
        /// one folder returns to the parent, which keeps listing.
        /// </summary>
        public static void EnumerateSubFolders(string path, string OriPath, SystemBackupACL sysACL, bool isUpdate)
        {
            WIN32_FIND_DATA findData = new WIN32_FIND_DATA();
            int Totaldirectory = 0;
            int Totalfile = 0;
            int NoOfFiles = 0;
            string drive = null;

            // Builds the wildcard search pattern: E:\ becomes E:\*, and E:\dir becomes E:\dir\*.
            if (path.EndsWith(@"\"))
                drive = path + "*";
            else
                drive = path + @"\*";

            try
            {
                //Get the details of the first file.
                IntPtr hFindFile = FindFirstFile(drive, ref findData);
                // -1 is the invalid-handle result, for example an unreadable folder; the folder is
                // then skipped without logging.
                if (hFindFile == new IntPtr(-1))
                {
                    return;
                }

                //Get the path of File/directory.
                string FileName = string.Empty;
                string OriginalFileName = string.Empty;

                // do-while is used because FindFirstFile has already loaded the first entry into
                // findData.
                do
                {
                    //Check to see whether it is a directory or not.
                    if ((findData.dwFileAttributes & (uint)FileAttributes.Directory) != 0)
                    {
                        Totaldirectory = Totaldirectory + 1;
                        // Removing the wildcard leaves the folder prefix, so E:\dir\* becomes
                        // E:\dir\ for building child paths.
                        drive = drive.Replace("*", "");

                        // The "." and ".." entries refer to the folder itself and its parent;
                        // recursing into them would never end.
                        if (!(findData.cFileName == "." || findData.cFileName == ".."))
                        {
                            FileName = (drive + findData.cFileName);
                            // The mirrored path is built by adding a backslash and the entry name
                            // to OriPath.
                            OriginalFileName = OriPath + @"\" + findData.cFileName;
                            sysACL.AddAcl_directory(OriginalFileName, FileName, 1);
                            NoOfFiles++;

                            // Junctions are stored but not entered, so a link that points back up
                            // the tree does not cause endless recursion.
                            if (!(SystemBackupACL.IsDirectoryjunction(FileName)))
                            {
                                EnumerateSubFolders(FileName, OriginalFileName, sysACL, isUpdate);
                            }
                        }
                    }
                    else
                    {
                        Totalfile = Totalfile + 1;

                        drive = drive.Replace("*", "");
                        FileName = (drive + findData.cFileName);
                        OriginalFileName = OriPath + @"\" + findData.cFileName;

                        // Files are stored as they are found; only directories lead to recursion.
                        sysACL.AddAcl_forfile(OriginalFileName, FileName, 1);
                        NoOfFiles++;
                    }
                }
                while (FindNextFile(hFindFile, ref findData));
                // Reached only when the loop ends without an exception.
                FindClose(hFindFile);
            }
            catch (Exception e)
            {
                // Errors are swallowed here and not rethrown, so one unreadable subtree does not
                // stop EnumerateFATFiles from committing.
                util.Write_SystemBkpRestrTrace("NtfsReader:EnumerateSubFolders :" + e.Message.ToString(), Util.Operation.None);
            }
        }
        #endregion
        #endregion
    }
}
