/*
 * Answers backup-screen requests that arrive over TCP, using the SQL Server, Hyper-V, VMware,
 * share-mapping and Microsoft 365 helpers the monitor already uses. Each received request is
 * handed to the thread pool, where SendAnswer builds one response and passes it to Answer. Answer
 * sets the command type and then fills the response itself or through one of the helper methods
 * below it. Any exception is turned into a failed response, so every request that reaches
 * SendAnswer gets exactly one reply. Several branches exchange status with other programs through
 * text files under IBCOMMON, so the order of delete, run and read matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using AdvanceBackup;
using IDComponent;
using IDComponent.AdvanceBackup.HyperV;
using IDComponent.AdvanceBackup.SQL;
using IDComponent.AdvanceBackup.SQLUserDefinedTypes;
using IDComponent.Localization;
using IDComponent.TCP;
using IDComponent.Utility;
using Ionic.Zip;
using Microsoft.Win32;
using office365lib;
using SQLWrapperdll;

namespace BrimeRel
{
    /// <summary>
    /// The service's answers to the Server tab's screens: each <see cref="AdvanceBackupRequest"/> is worked out
    /// off the channel's thread, by the same calls the monitor makes for that host, and answered with the
    /// <see cref="AdvanceBackupResponse"/> its screen waits for. A host that is missing answers with its failure.
    /// </summary>
    partial class AdvMonitor
    {
        /// <summary>
        /// Messages that are not AdvanceBackupRequest objects are ignored here and get no reply.
        /// </summary>
        private void AdvanceBackupRequestReceived(object sender, TCPMessage message)
        {
            AdvanceBackupRequest request = message as AdvanceBackupRequest;
            if (request != null)
            {
                // Queuing lets the TCP handler return at once; the lambda captures the request for
                // the worker thread.
                ThreadPool.QueueUserWorkItem(state => SendAnswer(request));
            }
        }

        private void SendAnswer(AdvanceBackupRequest request)
        {
            // ProfileName is echoed back so the screen can match the reply to its request, and
            // ErrorMessage starts empty rather than null.
            AdvanceBackupResponse response = new AdvanceBackupResponse { ProfileName = request.ProfileName, ErrorMessage = string.Empty };
            try
            {
                Answer(request, response);
            }
            catch (Exception ex)
            {
                // The command type Answer may already have set stays on the response, so the
                // screen still recognises the failed reply.
                response.IsSuccess = false;
                response.ErrorMessage = ex.Message;
                objUtil.Write_Trace("AdvMonitor: " + request.GetType().Name + " failed: " + ex);
            }
            // This send runs whether Answer returned or threw. A request type that no branch of
            // Answer handles is still answered, with only the profile name and an empty error.
            TCPIP.Instance.SendMessage(response);
        }

        /// <summary>Sets the command the screen looks for first, so that a failure further on reaches it too.</summary>
        private void Answer(AdvanceBackupRequest request, AdvanceBackupResponse response)
        {
            if (request is SQLInstanceList)
            {
                response.CommandType = AdvanceCommands.SQLInstanceList;
                using (RegistryKey names = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL"))
                {
                    // Each value name under the Instance Names\SQL key is one instance. For
                    // example, on host SRV, MSSQLSERVER becomes "SRV" and SQLEXPRESS becomes
                    // "SRV\SQLEXPRESS". A missing key gives an empty list, not a failure.
                    response.Response = names == null ? new string[0] : names.GetValueNames().Select(name => name == "MSSQLSERVER" ? Environment.MachineName : Environment.MachineName + "\\" + name).ToArray();
                }
                response.IsSuccess = true;
            }
            else if (request is SQLLoginCommand)
            {
                response.CommandType = AdvanceCommands.SqlLogin;
                AnswerSQLLogin((SQLLoginCommand)request, response);
            }
            else if (request is SQLParseDMP)
            {
                response.CommandType = AdvanceCommands.SQLParseDMP;
                response.Response = ParseDump((SQLParseDMP)request);
                response.IsSuccess = true;
            }
            else if (request is SQLRestore)
            {
                response.CommandType = AdvanceCommands.SQLRestore;
                response.Response = ((SQLRestore)request).DumpName;
                // server, user, password, dump name, backup folder, data folder, log folder, database, "true" to move the files
                string[] fields = request.Contents.Split('\u0008');
                SQLDetails sql = new SQLDetails();
                // The restore program that SQLDetails runs leaves its status, and any error, in these files.
                string common = sql.getlocalapp() + "\\IBCOMMON\\";
                // The old status file is removed first, so a file left by an earlier restore
                // cannot count as this one's success.
                Util.Delete(false, common + "SQLAttachStatus.txt");
                sql.Restoredatabase(fields[0], fields[1], fields[2], fields[3], fields[4], fields[5], fields[6], fields[7], fields[8] == "true");
                // Success needs both conditions: the status file must have been written and no
                // error file may exist.
                response.IsSuccess = File.Exists(common + "SQLAttachStatus.txt") && !File.Exists(common + "SQLErrorAttachFile.txt");
                response.ErrorMessage = File.Exists(common + "SQLErrorAttachFile.txt") ? File.ReadAllText(common + "SQLErrorAttachFile.txt") : string.Empty;
            }
            else if (request is HyperVList)
            {
                response.CommandType = AdvanceCommands.DetailsForHyperV;
                AnswerHyperVList(response);
            }
            else if (request is HyperVRestoreCommand)
            {
                response.CommandType = AdvanceCommands.HyperVRestoreResult;
                AnswerHyperVRestore(request.Contents, response);
            }
            else if (request is VMwareLoginCommand)
            {
                // VMwareLogin takes any answer as its own.
                VMwareLoginCommand login = (VMwareLoginCommand)request;
                // The returned table is keyed by machine name, and a key named "error" holds the
                // failure text instead.
                Hashtable machines = new VmwareBackup.Vmware().CLONE_MOREF_all(login.IPAddress, login.UserName, login.Password, login.Port, null, null);
                response.IsSuccess = !machines.ContainsKey("error");
                response.ErrorMessage = response.IsSuccess ? string.Empty : Convert.ToString(machines["error"]);
                // On success the machine names are returned sorted; on failure an empty list is
                // sent, never null.
                response.Response = response.IsSuccess ? machines.Keys.Cast<string>().OrderBy(name => name).ToList() : new List<string>();
            }
            else if (request is VDDKDownloadCommand)
            {
                response.CommandType = AdvanceCommands.VDDKDownload;
                // The result is also written to vddk.txt as "true" or "false" for readers of that
                // file.
                response.IsSuccess = AdvanceBackupInterface.CheckVddkFileExist(request.Contents, ProgressType.Restore);
                if (response.IsSuccess)
                {
                    AdvanceBackupInterface.CopyVMwareExe();
                }
                File.WriteAllText(strLocalPath + IBCOMMON + "\\vddk.txt", response.IsSuccess ? "true" : "false");
            }
            else if (request is NetUseCommand)
            {
                response.CommandType = AdvanceCommands.NetUseCommand;
                NetUseCommand netUse = (NetUseCommand)request;
                List<string> errors = new List<string>();
                string drive = string.Empty;
                // CheckNetUseCommand fills the error list and the connected drive. Only the
                // highest-priority error is reported, and the UNC path is echoed back in place of
                // the drive.
                response.IsSuccess = objUtil.CheckNetUseCommand(netUse.UncPath, netUse.UserName, netUse.Password, ref errors, ref drive, netUse.DriveLetter);
                response.ErrorMessage = objUtil.GetErrorByPriority(errors);
                response.Response = netUse.UncPath;
            }
            else if (request is Office365LoginCommand)
            {
                response.CommandType = AdvanceCommands.Office365Login;
                string error = string.Empty;
                // Both sign-in values come from the saved login files, and a missing file gives an
                // empty string. Any non-empty error text marks the reply as failed.
                response.Response = new office365bkp().ListMailboxSMTP(ReadOffice365Login("user.txt"), ReadOffice365Login("user.txt"), ReadOffice365Login("tenant.txt"), ref error);
                response.IsSuccess = string.IsNullOrEmpty(error);
                response.ErrorMessage = error;
            }
            else if (request is Office365Restore)
            {
                response.CommandType = AdvanceCommands.Office365Restore;
                try
                {
                    // The finally block removes ofc365rst.txt even when the restore throws, and
                    // the exception still reaches SendAnswer.
                    AnswerOffice365Restore(((Office365Restore)request).RestoreParameters, response);
                }
                finally
                {
                    // The screen reopened during the restore waits for this file to go.
                    Util.DeleteFileEx(strLocalPath + IBCOMMON + "\\ofc365rst.txt");
                }
            }
        }

        /// <summary>The databases of the instance with their sizes in KB, and those in the simple recovery model.</summary>
        private void AnswerSQLLogin(SQLLoginCommand login, AdvanceBackupResponse response)
        {
            SQLInstance instance = new SQLInstance { ServerName = login.ServerName, Username = login.UserName, Password = login.Password, TraceFile = "SQLTraceFile.txt", ErrorLog = "SQLError.txt", OutputLog = "SQLDBList.txt" };
            instance.AppPath = instance.LocalAppPath + "\\";
            // Both logs are cleared before the listing runs, so their presence afterwards
            // describes only this call.
            Util.Delete(false, instance.AppPath + instance.ErrorLog);
            Util.Delete(false, instance.AppPath + instance.OutputLog);
            instance.GetDatabaseFromDLL();
            if (File.Exists(instance.AppPath + instance.ErrorLog))
            {
                response.ErrorMessage = File.ReadAllText(instance.AppPath + instance.ErrorLog);
                // Returning here leaves IsSuccess unset by this method, so the reply carries the
                // error log's text as its message.
                return;
            }
            response.Response = instance.GetDatabaseList();
            response.SimpleDBList = new SQLDetails().Getsimplerecoverymodel(login.ServerName, login.UserName, login.Password);
            response.IsSuccess = true;
        }

        /// <summary>
        /// The data and log files a dump ("[database].dmp") holds, as RESTORE FILELISTONLY gives them; they are
        /// restored by default where they came from, as the database the dump is named after.
        /// </summary>
        private static DMPDetails ParseDump(SQLParseDMP parse)
        {
            // Takes the text after the last slash of either kind. With none, LastIndexOfAny gives
            // -1 and the whole string is kept. For example, "D:\bk\Sales.dmp" gives "Sales.dmp"
            // and then the database name "Sales".
            string name = parse.DumpFile.Substring(parse.DumpFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            DMPDetails details = new DMPDetails { sDMPName = parse.DumpFile, sOriginalUncPath = parse.OriginalUncPath, sRstDataBaseName = name.Replace(".dmp", string.Empty) };
            SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder { DataSource = parse.ServerName, InitialCatalog = "master", ConnectTimeout = 15 };
            // With no user name the connection uses Windows authentication under the service's own
            // account.
            if (string.IsNullOrEmpty(parse.UserName))
            {
                connection.IntegratedSecurity = true;
            }
            else
            {
                connection.UserID = parse.UserName;
                connection.Password = parse.Password;
            }
            using (SqlConnection sql = new SqlConnection(connection.ConnectionString))
            using (SqlCommand command = new SqlCommand("RESTORE FILELISTONLY FROM DISK = @dump", sql))
            {
                // The dump path goes in as a parameter, so quotes in the path cannot break the
                // statement.
                command.Parameters.AddWithValue("@dump", parse.DumpFile);
                sql.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Every "L" row overwrites the log path, so the last log file listed wins.
                        // Of all other rows, only the first becomes the data file with its logical
                        // name.
                        if (Convert.ToString(reader["Type"]) == "L")
                        {
                            details.sDMPLogPath = details.sRstLogPath = Convert.ToString(reader["PhysicalName"]);
                        }
                        else if (details.sDMPDataPath == null)
                        {
                            details.sDMPDataPath = details.sRstDataPath = Convert.ToString(reader["PhysicalName"]);
                            details.sRstDataName = Convert.ToString(reader["LogicalName"]);
                        }
                    }
                }
            }
            return details;
        }

        /// <summary>The host's machines, looked up in the four ways the Hyper-V backup uses.</summary>
        private void AnswerHyperVList(AdvanceBackupResponse response)
        {
            // The four lookups run in turn until one returns machines: two namespaces, each
            // through two functions.
            List<string> machines = HyperVUtil.GetVMMachines_Path(@"\root\virtualization", string.Empty);
            if (machines.Count == 0)
            {
                machines = HyperVUtil.GetVMMachines_Path(@"\root\virtualization\v2", string.Empty);
            }
            if (machines.Count == 0)
            {
                machines = HyperVUtil.GetVMMachines_path1(@"\root\virtualization", string.Empty);
            }
            if (machines.Count == 0)
            {
                machines = HyperVUtil.GetVMMachines_path1(@"\root\virtualization\v2", string.Empty);
            }
            List<VMDetails> details = new List<VMDetails>();
            // Each line is expected as "name|id|state|vhd path"; a line with fewer fields throws
            // and fails the whole reply.
            foreach (string[] fields in machines.Select(line => line.Split('|')))
            {
                string error = string.Empty;
                // The configuration version is looked up by the machine's id, and its error text
                // is discarded.
                details.Add(new VMDetails { Name = fields[0], VMID = fields[1], State = fields[2], VHDFilePath = fields[3], Config = Hyperv.vmbackup.get_VmConfigurationVersion(fields[1], ref error) });
            }
            response.Response = details;
            // Success depends only on Hyper-V being installed. An installed host with no machines
            // answers success with an empty list.
            response.IsSuccess = HyperVUtil.CheckIsHyperVInstalled(@"\root\virtualization") || HyperVUtil.CheckIsHyperVInstalled(@"\root\virtualization\v2");
            response.ErrorMessage = response.IsSuccess ? string.Empty : LocalizationResourceManager.GetLocalizedMessage("HYPERV_NOT_INSTALLLED");
        }

        /// <summary>
        /// Runs the Hyper-V program the command names on the HypervInput.dat the screen wrote, and leaves its
        /// outcome in IBCOMMON\hypvrest.txt, which the screen waits for.
        /// </summary>
        private void AnswerHyperVRestore(string commandLine, AdvanceBackupResponse response)
        {
            string common = strLocalPath + IBCOMMON + "\\";
            try
            {
                // The whole trimmed string, with surrounding quotes removed, is used as the
                // program's path and started directly without the shell.
                using (Process process = Process.Start(new ProcessStartInfo(commandLine.Trim().Trim('"')) { UseShellExecute = false, CreateNoWindow = true }))
                {
                    process.WaitForExit();
                    response.IsSuccess = process.ExitCode == 0;
                }
                // A non-empty error file overrides a zero exit code and supplies the message.
                if (File.Exists(common + "hypvrsterrorfile.txt") && File.ReadAllText(common + "hypvrsterrorfile.txt").Trim().Length > 0)
                {
                    response.IsSuccess = false;
                    response.ErrorMessage = File.ReadAllText(common + "hypvrsterrorfile.txt").Trim();
                }
            }
            catch (Exception ex)
            {
                response.ErrorMessage = ex.Message;
            }
            // Runs after the try on every path, so the screen always gets "success" or "failed: "
            // followed by the reason.
            File.WriteAllText(common + "hypvrest.txt", response.IsSuccess ? "success" : "failed: " + response.ErrorMessage);
        }

        /// <summary>
        /// Puts a mailbox's backup set (the .ofl in its folder) back: into the mailbox through office365lib
        /// ("RestoreToOffice365", mailbox, folder) or unpacked into a folder ("RestoreToLocal", target, folder).
        /// </summary>
        private void AnswerOffice365Restore(List<string> parameters, AdvanceBackupResponse response)
        {
            // The set file is named after the last folder in the path. For example, "C:\bk\ann\"
            // becomes "C:\bk\ann\ann.ofl".
            string folder = parameters[2].TrimEnd('\\', '/');
            string set = folder + "\\" + folder.Substring(folder.LastIndexOfAny(new char[] { '\\', '/' }) + 1) + ".ofl";
            if (parameters[0] == "RestoreToLocal")
            {
                using (ZipFile zip = ZipFile.Read(set))
                {
                    // Files already in the target folder are overwritten without prompting.
                    zip.ExtractAll(parameters[1], ExtractExistingFileAction.OverwriteSilently);
                }
                response.IsSuccess = true;
                return;
            }
            // office365bkp.exe leaves "3" and the reason in this file when it fails, and empties it otherwise.
            string errorFile = strLocalPath + IBCOMMON + "\\office365Error.txt";
            // The old error file is removed first so that only this restore's output is read
            // afterwards.
            Util.DeleteFileEx(errorFile);
            new office365bkp().Dorestore(ReadOffice365Login("user.txt"), parameters[1], ReadOffice365Login("tenant.txt"), set);
            // A missing error file means the restore never wrote one, and that is treated as a
            // failure with this text.
            string error = File.Exists(errorFile) ? File.ReadAllText(errorFile).Trim() : "3\nMicrosoft 365 restore did not run.";
            response.IsSuccess = error.Length == 0;
            // The reason is the text after the first newline. With no newline, IndexOf gives -1
            // and the whole text is used; an empty text gives an empty message.
            response.ErrorMessage = error.Substring(error.IndexOf('\n') + 1).Trim();
        }

        /// <summary>
        /// The administrator (user.txt) or tenant (tenant.txt) of the last Microsoft 365 sign-in. As for the
        /// backup, the tenant is what office365lib is given for the mailboxes' sign-in.
        /// </summary>
        private string ReadOffice365Login(string fileName)
        {
            string path = strLocalPath + IBCOMMON + "\\" + fileName;
            // A missing file gives an empty string, which is passed on to office365lib as it is.
            return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
        }
    }
}
