using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using IDComponent.Connect;

namespace IDComponent.Utility
{
    /// <summary>
    /// Messages, schedule records, exclude lists, stored credentials, write checks and the
    /// other helpers of the backup jobs.
    /// </summary>
    public partial class Util
    {
        private static volatile bool s_StopLDBMerge;

        /// <summary>
        /// Fills a message's "{0}", "{1}", ... (or "%s" in turn) with the values.
        /// </summary>
        public static string GetMsg(string strMessage, params object[] values)
        {
            if (string.IsNullOrEmpty(strMessage))
            {
                return string.Empty;
            }
            if (values == null || values.Length == 0)
            {
                return strMessage;
            }
            if (strMessage.Contains("{0}"))
            {
                try
                {
                    return string.Format(strMessage, values);
                }
                catch (FormatException)
                {
                }
            }
            string text = strMessage;
            foreach (object value in values)
            {
                int index = text.IndexOf("%s", StringComparison.Ordinal);
                if (index < 0)
                {
                    break;
                }
                text = text.Substring(0, index) + Convert.ToString(value) + text.Substring(index + 2);
            }
            return text;
        }

        /// <summary>
        /// Reads one schedule record into the structure. A record is one `<item .../>` line of the
        /// schedule data file, as SchControl writes it (recno, bksetname, nxttrftime, schtime,
        /// dstpath, encopt, mirropt, mailnoti, email, uname, freq, cutoff, ProfileUser, Drive).
        /// False for a line that is not a record.
        /// </summary>
        public static bool LoadSchedulerStructure(string strRecord, ref GlobalType.Scheduledval schedule)
        {
            if (string.IsNullOrEmpty(strRecord) || strRecord.IndexOf("<item", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return false;
            }
            if (schedule == null)
            {
                schedule = new GlobalType.Scheduledval();
            }
            schedule.recordno = GetAttributeValue("recno=\"", strRecord);
            schedule.BackupsetName = GetAttributeValue("bksetname=\"", strRecord);
            schedule.Nexttransfer = GetAttributeValue("nxttrftime=\"", strRecord);
            schedule.Actualtransfer = GetAttributeValue("schtime=\"", strRecord);
            schedule.destination = GetAttributeValue("dstpath=\"", strRecord);
            schedule.EncOption = GetAttributeValue("encopt=\"", strRecord);
            schedule.Mirroring = GetAttributeValue("mirropt=\"", strRecord);
            schedule.mailnoti = GetAttributeValue("mailnoti=\"", strRecord);
            schedule.Mailto = GetAttributeValue("email=\"", strRecord);
            schedule.username = GetAttributeValue("uname=\"", strRecord);
            schedule.ScheduledForDay = GetAttributeValue("freq=\"", strRecord);
            schedule.CuttOffTime = GetAttributeValue("cutoff=\"", strRecord);
            schedule.ProfileUser = GetAttributeValue("ProfileUser=\"", strRecord);
            schedule.Drive = GetAttributeValue("Drive=\"", strRecord);
            return true;
        }

        /// <summary>Instance form of LoadSchedulerStructure.</summary>
        public bool LoadToSchedulerStruct(string strRecord, ref GlobalType.Scheduledval schedule)
        {
            return LoadSchedulerStructure(strRecord, ref schedule);
        }

        /// <summary>Builds the &lt;item .../&gt; of a schedule record that remote management sends.</summary>
        public static bool BuildRemoteManageXMLOutput(GlobalType.Scheduledval schedule, ref string strOutput)
        {
            if (schedule == null)
            {
                return false;
            }
            strOutput = "<item recno=\"" + xmlCharConversion(schedule.recordno) + "\" bksetname=\"" + xmlCharConversion(schedule.BackupsetName)
                + "\" nxttrftime=\"" + xmlCharConversion(schedule.Nexttransfer) + "\" schtime=\"" + xmlCharConversion(schedule.Actualtransfer)
                + "\" dstpath=\"" + xmlCharConversion(schedule.destination) + "\" encopt=\"" + xmlCharConversion(schedule.EncOption)
                + "\" mirropt=\"" + xmlCharConversion(schedule.Mirroring) + "\" mailnoti=\"" + xmlCharConversion(schedule.mailnoti)
                + "\" email=\"" + xmlCharConversion(schedule.Mailto) + "\" uname=\"" + xmlCharConversion(schedule.username)
                + "\" freq=\"" + xmlCharConversion(schedule.ScheduledForDay) + "\" cutoff=\"" + xmlCharConversion(schedule.CuttOffTime)
                + "\" ProfileUser=\"" + xmlCharConversion(schedule.ProfileUser) + "\" Drive=\"" + xmlCharConversion(schedule.Drive) + "\"/>";
            return true;
        }

        /// <summary>True when the schedule data file holds a record of the account.</summary>
        public bool IsSchDataAvailable(string strUserName)
        {
            return ReadScheduleRecords().Any(r => string.Equals(r.username, strUserName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The next scheduled run of the account's records; bImmediate tells that one is due now
        /// ("Immediate" frequency or a time already past). Null when the account has none.
        /// </summary>
        public DateTime? GetImmediateSchedulerData(string strUserName, ref bool bImmediate)
        {
            DateTime? next = null;
            foreach (GlobalType.Scheduledval record in ReadScheduleRecords().Where(r => string.Equals(r.username, strUserName, StringComparison.OrdinalIgnoreCase)))
            {
                DateTime time = GetDate(record.Nexttransfer);
                if (time == DateTime.MinValue)
                {
                    continue;
                }
                if (string.Equals(record.ScheduledForDay, "Immediate", StringComparison.OrdinalIgnoreCase) || time <= DateTime.Now)
                {
                    bImmediate = true;
                }
                if (next == null || time < next.Value)
                {
                    next = time;
                }
            }
            return next;
        }

        /// <summary>
        /// Records the state of the running scheduled job for the scheduler
        /// (IBCOMMON\schstatus.xml, &lt;sch status=".." set=".."/&gt;): "0" when the user stopped it.
        /// </summary>
        public void ChangeSchFileData(string strStatus, string strBackupSet)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                XmlElement item = document.CreateElement("sch");
                item.SetAttribute("status", strStatus ?? string.Empty);
                item.SetAttribute("set", strBackupSet ?? string.Empty);
                item.SetAttribute("time", FormatDate());
                document.AppendChild(item);
                string path = NativePath(CommonFolder + "schstatus.xml");
                EnsureFolderOf(path);
                document.Save(path);
            }
            catch (Exception ex)
            {
                Write_Trace("ChangeSchFileData: " + ex.Message);
            }
        }

        /// <summary>
        /// Copies an older continuous backup setting of an account from the machine INI ("CDP" of the
        /// profile) into the account INI; the service's switch is CDPCHECKED (see CDPBkpsetUtil).
        /// </summary>
        public void UpdateCDPBackwardCompatability(string strUserName)
        {
            string accountValue = string.Empty;
            if (ReadFromIni(UserFolder(strUserName), IBWINSERVERINI, ELMERAIDRIVE, "CDP", ref accountValue))
            {
                return;
            }
            string machineValue = string.Empty;
            if (ReadUserProfile(CommonFolder, IBWINIDRIVEINI, ELMERAIDRIVE, "CDP", ref machineValue))
            {
                WriteUserServerProfile("CDP", machineValue, strUserName);
            }
        }

        /// <summary>The folders excluded by default for a profile, one a line (temp and recycle folders).</summary>
        public string GetDefaultExcludeFolders_RM(string strProfileName)
        {
            List<string> folders = new List<string>
            {
                Path.GetTempPath().TrimEnd('\\', '/'),
                Environment.GetFolderPath(Environment.SpecialFolder.InternetCache),
                Environment.GetFolderPath(Environment.SpecialFolder.Windows)
            };
            return string.Join(Environment.NewLine, folders.Where(f => !string.IsNullOrEmpty(f)).Distinct().ToArray());
        }

        /// <summary>The full (bPartial false: IBCOMMON\ExcludeOption.txt) or partial-name (IBCOMMON\PartialExclude.txt) exclude list.</summary>
        public string ReadExcludeItems(bool bPartial)
        {
            string text = string.Empty;
            Read_File(CommonFolder, bPartial ? "PartialExclude.txt" : "ExcludeOption.txt", ref text);
            return text ?? string.Empty;
        }

        /// <summary>Replaces the full or partial-name exclude list with the given lines.</summary>
        public void WriteExcludeItems(bool bPartial, string strItems)
        {
            WriteFile(CommonFolder, bPartial ? "PartialExclude.txt" : "ExcludeOption.txt", strItems ?? string.Empty, Encoding.Unicode);
        }

        /// <summary>Adds an item excluded in the tree to the full exclude list ("folder" or "file" kind).</summary>
        public void AddItemExcludeList(string strKind, string strItem)
        {
            if (string.IsNullOrEmpty(strItem))
            {
                return;
            }
            List<string> items = ReadExcludeItems(false).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (!items.Contains(strItem, StringComparer.OrdinalIgnoreCase))
            {
                items.Add(strItem);
                WriteExcludeItems(false, string.Join(Environment.NewLine, items.ToArray()));
            }
        }

        /// <summary>
        /// The stored password (IBCOMMON\user\user.txt) and private key (IBCOMMON\user\Constants.PVT_KEY)
        /// of an account, both decoded; bSync reads those of the sync account.
        /// </summary>
        public void ReadEvsEncPswdPvtKey(string strUserName, bool bSync, ref string strPassword, ref string strPvtKey)
        {
            string user = (strUserName ?? string.Empty).Trim();
            string encoded = string.Empty;
            if (Read_File(UserFolder(user), (bSync ? "sync_" : string.Empty) + user + ".txt", ref encoded))
            {
                strPassword = DecryptPwd(encoded);
            }
            GetPvtKey(user, ref strPvtKey);
        }

        /// <summary>The private encryption key stored for an account, decoded ("" when the account has none).</summary>
        public void GetPvtKey(string strUserName, ref string strPvtKey)
        {
            string encoded = string.Empty;
            strPvtKey = Read_File(UserFolder(strUserName), Constants.PVT_KEY, ref encoded) ? DecryptPwd(encoded) : string.Empty;
        }

        /// <summary>The VMware logins remembered (IBCOMMON\vmcred.txt), one "server\bport\buser\bpassword" a line, passwords decoded.</summary>
        public string Read_VMCredential()
        {
            string text = string.Empty;
            Read_File(CommonFolder, "vmcred.txt", ref text);
            List<string> lines = new List<string>();
            foreach (string line in (text ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split('\b');
                if (parts.Length >= 4)
                {
                    parts[3] = DecryptPwd(parts[3]);
                }
                lines.Add(string.Join("\b", parts));
            }
            return string.Join(Environment.NewLine, lines.ToArray());
        }

        /// <summary>
        /// Remembers a VMware login ("server\bport\buser\bpassword"); bReplace starts the list anew
        /// (an empty line with bReplace clears it).
        /// </summary>
        public void Write_VMCredential(string strCredential, bool bReplace)
        {
            List<string> lines = new List<string>();
            if (!bReplace)
            {
                string text = string.Empty;
                Read_File(CommonFolder, "vmcred.txt", ref text);
                lines.AddRange((text ?? string.Empty).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            if (!string.IsNullOrEmpty(strCredential))
            {
                string[] parts = strCredential.Split('\b');
                if (parts.Length >= 4)
                {
                    parts[3] = EncryptPwd(parts[3]);
                }
                string entry = string.Join("\b", parts);
                lines.RemoveAll(l => l.Split('\b')[0] == parts[0]);
                lines.Add(entry);
            }
            WriteFile(CommonFolder, "vmcred.txt", string.Join(Environment.NewLine, lines.ToArray()), Encoding.Unicode);
        }

        /// <summary>
        /// Whether an account was cancelled ("C") or has expired ("E"). The first argument is an
        /// account name (its "ACCSTATUS" is read), a file holding a server answer, or a server
        /// answer itself. True, with strStatus set, when one of the two was found.
        /// </summary>
        public bool CheckForCancelAccount(string strSource, string strUserName, ref string strStatus)
        {
            string text = strSource ?? string.Empty;
            string accountStatus = string.Empty;
            if (text.Length > 0 && text.Length < 260 && File.Exists(NativePath(text)))
            {
                string content = string.Empty;
                Read_File(string.Empty, text, ref content);
                text = content ?? string.Empty;
            }
            else if (text.Length > 0 && text.IndexOfAny(new[] { ' ', '\\', '/' }) < 0 && ReadFromIni(UserFolder(text), IBWINSERVERINI, ELMERAIDRIVE, "ACCSTATUS", ref accountStatus))
            {
                text = accountStatus.Trim().ToUpperInvariant() == "C" ? "cancelled" : accountStatus.Trim().ToUpperInvariant() == "E" ? "expired" : string.Empty;
            }
            string lower = text.ToLowerInvariant();
            if (lower.Contains("cancel"))
            {
                strStatus = "C";
                return true;
            }
            if (lower.Contains("expire"))
            {
                strStatus = "E";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether the next disk image may be incremental: the image exists, the disk size noted in
        /// the image folder's INI (DiskBackup, "DriveSize") is unchanged and fewer than
        /// MaxIncremental (30 when not set) incrementals were taken.
        /// </summary>
        public bool CheckForIncremental(long nDriveSize, string strImageFolder, string strIniFile, string strImagePath)
        {
            if (!File.Exists(NativePath(strImagePath)))
            {
                return false;
            }
            string size = string.Empty, count = string.Empty, max = string.Empty;
            ReadFromIni(strImageFolder, strIniFile, "DiskBackup", "DriveSize", ref size);
            ReadFromIni(strImageFolder, strIniFile, "DiskBackup", "BackupCount", ref count);
            ReadFromIni(strImageFolder, strIniFile, "DiskBackup", "MaxIncremental", ref max);
            long storedSize;
            int done, limit;
            if (!int.TryParse(max, out limit))
            {
                limit = 30;
            }
            int.TryParse(count, out done);
            if (long.TryParse(size, out storedSize) && storedSize != nDriveSize)
            {
                return false;
            }
            WriteIntoIni(strImageFolder, strIniFile, "DiskBackup", "DriveSize", nDriveSize.ToString());
            return done < limit;
        }

        /// <summary>Mails an error report through the product's notify address (resource "ServerName").</summary>
        public bool SendErrorReport(string strUserName, string strEmail, string strContactNo, string strSubject, string strMessage)
        {
            try
            {
                string content = strMessage + "\n\nUser: " + strUserName + "\nContact: " + strContactNo + "\nVersion: " + GetAppVersion() + "\nOS: " + GetOperatingSystem();
                string postUrl = (Resource("Id", "1") == "1" ? "/sc" : string.Empty) + "/cgi-bin/Notify_unicode?";
                string postData = "EMAIL=" + WebUtility.UrlEncode(Resource("SupportMail", strEmail)) + "&SUBJECT=" + WebUtility.UrlEncode(strSubject)
                    + "&CONTENT=" + WebUtility.UrlEncode(content) + "&user_email=" + WebUtility.UrlEncode(strEmail);
                string response = string.Empty;
                return new HttpConnect(m_AppDataPath, m_ExePath).ExecutePost(Resource("ServerName", string.Empty), postUrl, postData, false, "POST", out response, "application/x-www-form-urlencoded");
            }
            catch (Exception ex)
            {
                Write_Trace("SendErrorReport: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Tells the server this computer's operating system and name for an account; bInstall
        /// marks a new installation and bName sends the name too.
        /// </summary>
        public bool SendOSInfoScriptCall(string strUserName, string strPassword, string strCompName, bool bInstall, bool bName)
        {
            try
            {
                string postData = "username=" + WebUtility.UrlEncode(strUserName) + "&password=" + WebUtility.UrlEncode(strPassword)
                    + "&os=" + WebUtility.UrlEncode(GetOperatingSystem()) + "&arch=" + WebUtility.UrlEncode(getOSArchitecture())
                    + "&version=" + WebUtility.UrlEncode(GetAppVersion()) + "&install=" + (bInstall ? "1" : "0")
                    + (bName ? "&nick_name=" + WebUtility.UrlEncode(strCompName) : string.Empty);
                string response = string.Empty;
                return new HttpConnect(m_AppDataPath, m_ExePath).ExecutePost(Resource("ServerName", string.Empty), Resource("OSInfoPath", "/cgi-bin/update_os_info"), postData, false, "POST", out response, "application/x-www-form-urlencoded");
            }
            catch (Exception ex)
            {
                Write_Trace("SendOSInfoScriptCall: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Opens and closes a listening socket on loopback so that the firewall asks about this
        /// program once, at start, and not in the middle of a backup.
        /// </summary>
        public void DummyFirewallCall()
        {
            try
            {
                System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                listener.Stop();
            }
            catch (Exception ex)
            {
                Write_Trace("DummyFirewallCall: " + ex.Message);
            }
        }

        /// <summary>
        /// Notes in the trace whether the system's large send offload is on (it slows uploads);
        /// read from the network adapter settings where the registry has them.
        /// </summary>
        public void GetLSOstatus()
        {
            List<string> adapters = new List<string>();
            ReadSubKeysFromRegistry("HKEY_LOCAL_MACHINE", @"SYSTEM\CurrentControlSet\Control\Class\{4d36e972-e325-11ce-bfc1-08002be10318}", ref adapters);
            foreach (string adapter in adapters)
            {
                object lso = ReadFromRegistry("HKEY_LOCAL_MACHINE", @"SYSTEM\CurrentControlSet\Control\Class\{4d36e972-e325-11ce-bfc1-08002be10318}\" + adapter, "*LsoV2IPv4");
                if (lso != null)
                {
                    Write_Trace("LSO status of adapter " + adapter + ": " + lso);
                }
            }
        }

        /// <summary>
        /// Whether fast restore search may be used: the database type answer names an optimized
        /// database ("1", "true", "yes" or "optimized") and the database is not larger than the
        /// threshold FAST_RESTORE_DB_SIZE of the machine INI (in bytes; no limit when not set).
        /// </summary>
        public bool IsFastRestoreSearchSupported(string strQueryResult, long nDBFileSize)
        {
            string value = (strQueryResult ?? string.Empty).Trim().ToLowerInvariant();
            string typeValue = GetAttributeValue("dbtype=\"", value);
            if (typeValue.Length > 0)
            {
                value = typeValue;
            }
            bool optimized = value == "1" || value == "true" || value == "yes" || value.Contains("optimized");
            string limit = string.Empty;
            ReadUserProfile(CommonFolder, IBWINIDRIVEINI, ELMERAIDRIVE, "FAST_RESTORE_DB_SIZE", ref limit);
            long max;
            return optimized && (!long.TryParse(limit, out max) || max <= 0 || nDBFileSize <= max);
        }

        /// <summary>
        /// Watches the local database merge of a portable backup: while it runs (merge status file
        /// IBCOMMON\user\ldbmerge.txt says "1") the trace is told every minute, until it ends or
        /// StopPortableLDBMerge is called.
        /// </summary>
        public void MonitorPortableBackupLDBMerge(string strAppPath, string strExePath)
        {
            s_StopLDBMerge = false;
            string user = CurrentUser(strAppPath);
            string folder = new Util(strAppPath, strExePath, m_ProfileName).UserFolder(user);
            while (!s_StopLDBMerge)
            {
                string status = string.Empty;
                if (!Read_File(folder, "ldbmerge.txt", ref status) || (status ?? string.Empty).Trim() != "1")
                {
                    break;
                }
                Write_Trace("Portable backup local database merge in progress for " + user);
                for (int i = 0; i < 60 && !s_StopLDBMerge; i++)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        /// <summary>Ends MonitorPortableBackupLDBMerge; bStop false lets it run again later.</summary>
        public void StopPortableLDBMerge(bool bStop)
        {
            s_StopLDBMerge = bStop;
        }

        /// <summary>True when the identity client library the web sign-in needs lies in the exe folder.</summary>
        public bool CheckIdentityClientDLLExist()
        {
            return File.Exists(NativePath(m_ExePath + "Microsoft.Identity.Client.dll"));
        }

        /// <summary>True when the image folder of a disk image can be written (a probe file is made and removed).</summary>
        public bool CheckImgbkfWritePermission(string strFilePath)
        {
            return ChkforWriteAccess_Folder(Path.GetDirectoryName(NativePath(strFilePath)) ?? strFilePath);
        }

        /// <summary>True when a file can be opened for writing in the given encoding (it is created when missing).</summary>
        public bool ChkforWriteAccess_File(string strFilePath, Encoding encoding)
        {
            try
            {
                string path = NativePath(strFilePath);
                bool existed = File.Exists(path);
                using (StreamWriter writer = new StreamWriter(path, true, encoding))
                {
                    writer.Write(string.Empty);
                }
                if (!existed)
                {
                    File.Delete(path);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>True when files can be made in a folder (a probe file is made and removed).</summary>
        public bool ChkforWriteAccess_Folder(string strFolder)
        {
            try
            {
                string folder = NativePath(strFolder);
                // A folder not made yet is judged by the nearest folder above it that is there,
                // where it would be made (the callers make it after the check).
                while (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
                }
                if (string.IsNullOrEmpty(folder))
                {
                    return false;
                }
                string probe = Path.Combine(folder, "ibwrite_" + Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(probe, "1");
                File.Delete(probe);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>True when a folder path can be written, creating it when missing.</summary>
        public bool ChkforWriteAccess_FolderPath(string strFolder)
        {
            return CreateDirStructure(AddSeparator(strFolder)) && ChkforWriteAccess_Folder(strFolder);
        }

        /// <summary>Sets an attribute on the root of a state XML file.</summary>
        public void AddAttributeToStateXml(string strValue, string strAttribute, string strFilePath)
        {
            try
            {
                string path = NativePath(strFilePath);
                XmlDocument document = new XmlDocument();
                document.Load(path);
                document.DocumentElement.SetAttribute(strAttribute, strValue ?? string.Empty);
                document.Save(path);
            }
            catch (Exception ex)
            {
                Write_Trace("AddAttributeToStateXml: " + ex.Message);
            }
        }

        /// <summary>
        /// The server folder a backup goes to: the computer's name under the account root, with
        /// the no-mirror path for an rsync account. strEncryption ("ENCON") is "0" when not set.
        /// </summary>
        public string BuildBackupDestination(string strUserName, bool bRsync, ref string strEncryption, string strCompName, string strNoMirrorPath)
        {
            if (string.IsNullOrEmpty(strEncryption))
            {
                strEncryption = "0";
            }
            string name = string.IsNullOrEmpty(strCompName) ? GetCompName(strUserName) : strCompName;
            string root = bRsync && !string.IsNullOrEmpty(strNoMirrorPath) ? "/" + strNoMirrorPath.Trim('/') : string.Empty;
            return root + "/" + name.Trim('/') + "/";
        }

        /// <summary>Adds the files (bFiles) or the folders under a folder, at every depth, to the list.</summary>
        public void GetListofFolders(string strFolder, bool bFiles, ref List<string> lstItems)
        {
            try
            {
                string folder = NativePath(strFolder);
                if (!Directory.Exists(folder))
                {
                    return;
                }
                lstItems.AddRange(bFiles ? Directory.GetFiles(folder, "*", SearchOption.AllDirectories) : Directory.GetDirectories(folder, "*", SearchOption.AllDirectories));
            }
            catch (Exception ex)
            {
                Write_Trace("GetListofFolders: " + ex.Message);
            }
        }

        /// <summary>The bytes of the files matching a pattern in a folder (bTopOnly: not in its sub folders); unreadable parts are skipped.</summary>
        public static long GetDirectorySize(string strFolder, string strPattern, bool bTopOnly)
        {
            long total = 0;
            Stack<string> stack = new Stack<string>();
            stack.Push(NativePath(strFolder));
            while (stack.Count > 0)
            {
                string folder = stack.Pop();
                try
                {
                    foreach (string file in Directory.GetFiles(folder, string.IsNullOrEmpty(strPattern) ? "*" : strPattern))
                    {
                        try
                        {
                            total += new FileInfo(file).Length;
                        }
                        catch
                        {
                        }
                    }
                    if (!bTopOnly)
                    {
                        foreach (string sub in Directory.GetDirectories(folder))
                        {
                            stack.Push(sub);
                        }
                    }
                }
                catch
                {
                }
            }
            return total;
        }

        /// <summary>The size of a folder with all it holds, also where some files cannot be opened.</summary>
        public static double GetWSHFolderSize(string strFolder)
        {
            return GetDirectorySize(strFolder, "*", false);
        }

        /// <summary>
        /// Tells the server that this computer's local backup is active for an account (the same
        /// request as SendOSInfoScriptCall, marked as a local backup activation).
        /// </summary>
        public bool ActivateLocalScripCall(string strUserName, string strPassword, string strCompName, bool bName)
        {
            try
            {
                string postData = "username=" + WebUtility.UrlEncode(strUserName) + "&password=" + WebUtility.UrlEncode(strPassword)
                    + "&local_backup=1&os=" + WebUtility.UrlEncode(GetOperatingSystem())
                    + (bName ? "&nick_name=" + WebUtility.UrlEncode(strCompName) : string.Empty);
                string response = string.Empty;
                return new HttpConnect(m_AppDataPath, m_ExePath).ExecutePost(Resource("ServerName", string.Empty), Resource("OSInfoPath", "/cgi-bin/update_os_info"), postData, false, "POST", out response, "application/x-www-form-urlencoded");
            }
            catch (Exception ex)
            {
                Write_Trace("ActivateLocalScripCall: " + ex.Message);
                return false;
            }
        }

        /// <summary>True when this program ("tray", "gui", ...) may write in the product's common folder.</summary>
        public bool CheckUserWritePermission(string strProgram)
        {
            bool allowed = ChkforWriteAccess_FolderPath(CommonFolder);
            if (!allowed)
            {
                Write_Trace("CheckUserWritePermission(" + strProgram + "): no write access to " + CommonFolder);
            }
            return allowed;
        }

        /// <summary>
        /// The set of the scheduled job that runs now (from IBCOMMON\schstatus.xml), else of the
        /// next one of the current profile; "" when there is none.
        /// </summary>
        public string GetCurrentScheduledBackupSetName()
        {
            try
            {
                string path = NativePath(CommonFolder + "schstatus.xml");
                if (File.Exists(path))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(path);
                    if (document.DocumentElement.GetAttribute("status") == "1" && document.DocumentElement.GetAttribute("set").Length > 0)
                    {
                        return document.DocumentElement.GetAttribute("set");
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("GetCurrentScheduledBackupSetName: " + ex.Message);
            }
            string user = CurrentUser(m_AppDataPath);
            GlobalType.Scheduledval next = ReadScheduleRecords()
                .Where(r => string.Equals(r.ProfileUser, user, StringComparison.OrdinalIgnoreCase) && GetDate(r.Nexttransfer) != DateTime.MinValue)
                .OrderBy(r => GetDate(r.Nexttransfer)).FirstOrDefault();
            return next == null ? string.Empty : next.BackupsetName ?? string.Empty;
        }

        /// <summary>Reads a whole text file given by its full path.</summary>
        public bool ReadFile(string strFilePath, ref string strData)
        {
            return ReadText(strFilePath, Encoding.UTF8, false, ref strData);
        }

        private List<GlobalType.Scheduledval> ReadScheduleRecords()
        {
            List<GlobalType.Scheduledval> records = new List<GlobalType.Scheduledval>();
            string text = string.Empty;
            if (!Read_File(CommonFolder, Resource("schDataFile", "SchData.txt"), ref text))
            {
                return records;
            }
            foreach (string line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                GlobalType.Scheduledval record = new GlobalType.Scheduledval();
                if (LoadSchedulerStructure(line, ref record))
                {
                    records.Add(record);
                }
            }
            return records;
        }
    }
}
