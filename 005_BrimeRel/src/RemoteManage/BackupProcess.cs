using System;
using System.Diagnostics;
using System.Threading;
using IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.Utility;
using RemoteManagement.RemoteManageUtil;

namespace BrimeRel.RemoteManage
{
    /// <summary>
    /// Starts, for the web console, a backup of one of the user's backup sets.
    /// </summary>
    class BackupProcess
    {
        private string APPPATH = string.Empty;
        private string EXEPATH = string.Empty;
        private string IBCOMMON = string.Empty;
        private Util objUtil;

        public BackupProcess(string apppath, string exepath)
        {
            APPPATH = apppath;
            EXEPATH = exepath;
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            objUtil = new Util(apppath, exepath);
        }

        /// <summary>
        /// Runs the backup of the set named in the request (backupsetname="...") through the
        /// service's job manager, as the main program asks for it; the result reaches the web
        /// console like that of any other backup.
        /// </summary>
        public void StartBackup(WebManageDataDetails requestdetails)
        {
            try
            {
                string backupsetname = Util.GetAttributeValue(@"backupsetname=""", requestdetails.Data);
                string username = requestdetails.Username;
                string bksetfile = objUtil.GetBackupsetFilename(backupsetname, username, false);
                if (string.IsNullOrEmpty(bksetfile))
                {
                    RemoteLog.Write_Trace("BackupProcess: no backup set " + backupsetname + " for " + username);
                    return;
                }

                GlobalType.StructParams structParam = new GlobalType.StructParams();
                string encryption = string.Empty;
                structParam.sUsername = username;
                structParam.sOpType = "Backup";
                structParam.OpName = "backup";
                structParam.sBksetName = backupsetname;
                structParam.sBksetFile = APPPATH + IBCOMMON + "\\" + username + "\\" + bksetfile + ".txt";
                structParam.sDestination = objUtil.BuildBackupDestination(username, false, ref encryption, objUtil.GetCompName(username), string.Empty);
                structParam.deviceId = objUtil.GetDeviceInfo(username).DeviceID;
                structParam.IsDedupServer = UtilDedup.Instance.IsDedupServerUser(username);
                objUtil.ReadEvsEncPswdPvtKey(username, false, ref structParam.sPassword, ref structParam.sPvtKey);
                structParam.bProxy = objUtil.GetProxyStatus();
                structParam.nRetryCnt = 26;
                structParam.sAppDataPath = APPPATH;
                structParam.sExePath = EXEPATH;
                structParam.sPortNum = "443";
                structParam.sProfileUser = requestdetails.ProfileName;
                structParam.sCLUCloseFile = "backup_term_" + username + ".txt";
                structParam.nAppID = Int16.Parse(Util.ConvertToType("int16", ResourceDictionary.Resources.GetResource("Id")));

                string input = new CommandBuilder(structParam).ToString();
                Thread backupthread = new Thread(delegate ()
                {
                    IDComponent.TCPIP.Instance.ProcessApplicationCommands(requestdetails.ProfileName, new ApplicationCommand("MAINUI", ApplicationCommands.StartBackup, input, Process.GetCurrentProcess().Id, username, backupsetname));
                });
                backupthread.Start();
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("BackupProcess.StartBackup: " + ex.Message);
            }
        }
    }
}
