/*
 * Loads the signed-in user's state into the main window after login and starts the background work
 * that depends on it. LoadUserDetails is the entry point. It adapts the tree columns and tabs for
 * rsync users and reads retry count, backup location and sub-account flags from per-user profile
 * files. It also writes checksum files, clears paused backup or restore state, and sends status
 * requests to the service over TCP. When IsLoadComplete is set it calls CommonThreadStart, which
 * runs the whitelist check, the device-list and tree loaders and the quota work on separate
 * threads. The whitelist check stores its outcome in the shared Util.IS_WHITELISTED flag, and
 * GetDeviceList resolves the current device ID, falling back to adoption or LinkComputer when it
 * is missing or unknown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net.Cache;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;


using System.Runtime;
using Client.Utility;
using IDComponent.TCP;
using TreeView.Controls;
using TreeView.Controls.Tree;
using Control = System.Windows.Forms.Control;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using LocalizationUtility = UserControls.Utility.LocalizationUtility;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {
		#region FormHandlers
		/// <summary>
		/// Runs the whole post-login setup inside one try block. An exception at any step is only
		/// traced at the end, so every later step in the sequence (TCP requests, sub-account flag,
		/// snapshot icon) is skipped for that call.
		/// </summary>
		public void LoadUserDetails()
        {
            try
            {
				lbl_UserName.Text = UserDetails.GetUserDetailsObj().sUsername;
				// The scheduler control gets the current user's name, app path and EXE path before
				// any backup set or schedule work runs below.
				schControl.SetUserDetails(UserDetails.GetUserDetailsObj().sUsername, UserDetails.GetUserDetailsObj().sAppPath, UserDetails.GetUserDetailsObj().sEXEPath);
				// Multi-backup-set display is switched on only when IDRIVEAPPLICATION is 0; for
				// any other value the property is left untouched.
				if (UserDetails.IDRIVEAPPLICATION == 0)
				{
					schControl.ShowMultiBkpset = true;
				}
				// First-login handling, backup set loading and the sub-account upgrade check run
				// before the quota label and upgrade panel are enabled.
				DoFirstLogin();
				LoadBackupSet(null);
				IsShowUpgradeSubAcc();
				lbl_Quota.Enabled = true;
				pnl_Upgrade.Enabled = true;

				ClearLogs(UserDetails.GetUserDetailsObj().sUsername);

				// Finds the remote tree's column whose header equals the localized version header
				// text; null means no such column is currently present.
				var isDevicenameCloumnSet = TreeView_Remote.m_treeViewAdv.Columns.FirstOrDefault(q => q.Header.Equals(LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_VERSION")));
				// Rsync users get no version column, so an existing one is removed. For other
				// users the column is inserted at index 2 with width 60, but only if it is absent,
				// so repeated loads do not add duplicates.
				if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
					if (isDevicenameCloumnSet != null)
						TreeView_Remote.m_treeViewAdv.Columns.Remove(isDevicenameCloumnSet);
				}
				else if (isDevicenameCloumnSet == null)
				{
					TreeColumn cName3 = new TreeColumn("Version", 60);
					TreeView_Remote.m_treeViewAdv.Columns.Insert(2, cName3);

					// The node control at index 4 is rebound to the newly inserted column so its
					// values render under it.
					TreeView_Remote.m_treeViewAdv.NodeControls[4].ParentColumn = cName3;
				}
				// The search list mirrors the tree: its version column is shown exactly when the
				// user is not an rsync user.
				listView_Search.VersionColumn = !UserDetails.GetUserDetailsObj().bIsRsyncUser;
				// For rsync users the Sync tab is removed and the tab control switches to
				// SERVER_USER mode. The local tree view is also turned off and the backup radio
				// buttons are hidden, leaving a backup-only layout.
				if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
				{
					tab_MainTabCntrl.TabPages.Remove(Synctabpage);
					tab_MainTabCntrl.SetControlType(UserControls.TabControlEx.MAINTABCONTROL.SERVER_USER);
					this.IsLocalTreeview = false;

					fpnl_BackupRadioButtons.Hide();
					AlignBackupControl(IDComponent.Utility.Util.BackupControlAlign.BackupOnly);
				}

				// This local Util is bound to the user's app and EXE paths, and the firewall
				// thread below captures it.
				IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(UserDetails.GetUserDetailsObj().sAppPath, UserDetails.GetUserDetailsObj().sEXEPath);
				string ret = string.Empty;
				// Reads key "PTRY_" plus the username from the common ini; user alice reads
				// PTRY_alice. A non-empty value goes through ConvertToType to Int16, and an empty
				// one resets nPvtRetryCnt to 0.
				objUtil.ReadUserProfile(@UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PTRY_" + UserDetails.GetUserDetailsObj().sUsername, ref ret);
				if (!string.IsNullOrEmpty(ret))
				{
					nPvtRetryCnt = Convert.ToInt16(IDComponent.Utility.Util.ConvertToType(typeof(System.Int16), ret));
				}
				else
				{
					nPvtRetryCnt = 0;
				}
				// The background loaders start only if IsLoadComplete is already true; otherwise
				// this call starts none of them.
				if (IsLoadComplete)
				{
					CommonThreadStart();
				}
				// bool.Parse accepts only "true" or "false" in any letter case. Any other resource
				// value throws, which jumps to the outer catch and skips the rest of the setup.
				timer_SchStatus.Enabled = bool.Parse(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("TimerSchStatusEnabled"));

				string strbackupPath = "";

				// The backup location comes from a per-user file. When the file is empty, the
				// default "/" + computer name + "/" is used (for computer PC1 that gives /PC1/)
				// and written back in Unicode so the next load reads it.
				objUtil.Read_File(UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\" + UserDetails.GetUserDetailsObj().sUsername + "\\", BACKUP_LOCATION, ref strbackupPath);
				if (strbackupPath != "")
				{
					txt_BackupLocation.Text = strbackupPath;
				}
				else
				{
					txt_BackupLocation.Text = "/" + objUtil.GetCompName(UserDetails.GetUserDetailsObj().sUsername) + "/";
					objUtil.WriteFile(UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\" + UserDetails.GetUserDetailsObj().sUsername + "\\", BACKUP_LOCATION, txt_BackupLocation.Text.Trim(), System.Text.Encoding.Unicode);
				}

				try
				{
					// The flag is cleared before the thread starts, so the dummy firewall call is
					// started at most once while the flag stays false. It is skipped on WIN7,
					// Workstation and MAC platform types, and any exception here is swallowed so
					// login setup continues.
					if (bDummyFirewallCall)
					{
                        if (PlatFormType != UtilConstants.OSType.WIN7 && PlatFormType != UtilConstants.OSType.Workstation && PlatFormType != UtilConstants.OSType.MAC)
						{
							bDummyFirewallCall = false;
							Thread threDummy = new Thread(() =>
							{
                                objUtil.DummyFirewallCall();
                            });
							threDummy.Start();
						}
					}
				}
				catch
				{ }
				CreateChecksumfiles();
				// For APP_ID "1", a mobile-only account gets SyncEnabled set to "0" in the Sync
				// section of its server ini.
				if (APP_ID == "1")
                {
                    if (objUtil.CheckforMobileOnlyAcc(UserDetails.GetUserDetailsObj().sUsername))
                    {
                        objUtil.WriteUserProfile(@UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\" + UserDetails.GetUserDetailsObj().sUsername + "\\", IBWINSERVERINI, "Sync", "SyncEnabled", "0");
                    }
                }

				#region Close Tray in case the same user has logged off
				// Asks the tray, over the TCP channel, to close.
				TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.CloseTray, "CloseTray"));
				#endregion

                // When a backup or restore was paused before logoff or close, it is ended only if
                // it belongs to the profile now loading. The flag is then cleared so this cleanup
                // happens once.
                if (clearpausedbckuprestore)
                {
                    string bckuprunningforprofile = this.bckuprunningforprofile;
                    string restrunningforprofile = this.restrunningforprofile;

                    // Order matters here: BackupEnd, then StopBackupTransfer(true), then marking
                    // the local backup complete, so that LocalBackupEnd sees the completed state.
                    if (bckuprunningforprofile == UserDetails.GetUserDetailsObj().sProfilename)
                    {
                        this.BackupEnd(); //When user is paused and logged off or closed the app, close need to clear the pause status
                        this.StopBackupTransfer(true);
                        m_OperComplete.IsLocalBackupComplete = true;
                        LocalBackupEnd();
                    }

                    // The restore side mirrors the backup side: RestoreEnd runs first, then
                    // StopRestoreTransfer(true).
                    if (restrunningforprofile == UserDetails.GetUserDetailsObj().sProfilename)
                    {
                        this.RestoreEnd(); //When user is paused and logged off or closed the app, close need to clear the pause status
                        this.StopRestoreTransfer(true);
                    }

                    clearpausedbckuprestore = false;
                }

				#region Mirror Update
				System.Diagnostics.Debug.Print("Username LoadUserDetails: " + UserDetails.GetUserDetailsObj().sUsername.ToLowerInvariant()+ System.Environment.NewLine);
				// Both login-phase timers end here and a fresh LOGINTIMER transaction starts right
				// after logging, so the two phases are timed separately.
				DATAIngestion.Performance.PerformanceTransactionService.EndTimerTransaction(0, "2223_LOGINTIMER", 0);
				DATAIngestion.Performance.PerformanceTransactionService.EndTimerTransaction(0, "2224_MAINDIALOGTIMER", 0);
                TCPServer.WriteLog("Username LoadUserDetails: " + UserDetails.GetUserDetailsObj().sUsername.ToLowerInvariant()+ System.Environment.NewLine);
                TCPServer.WriteLog("[PerfLog]LoadUserDetails-End: " + DateTime.Now.ToLocalTime().ToLongTimeString());
				DATAIngestion.Performance.PerformanceTransactionService.StartTimerTransaction(0, "LOGINTIMER", 0);
				#region Instant  backup
				//Request for instantbackup patch commands
				TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.INSTANT_BACKUP_GET, UserDetails.GetUserDetailsObj().sUsername.ToLowerInvariant()));
				#endregion
				#region Schedule Backup
				// Request for schedule  backup status to the service
				int backupstatus = CheckSchBkpStatus();
				// Schedule status is requested from the service only when CheckSchBkpStatus
				// returns 1 or 2; any other value sends nothing.
				if ((backupstatus == 1) || (backupstatus == 2))
				{
					TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.SCHEDULEDBACK_STATUS_GET, UserDetails.GetUserDetailsObj().sUsername.ToLowerInvariant()));
				}
				#endregion
				#region Backup Manager
				// Request for backupmanager status to the service
				if (IDComponent.Utility.Util.IsExeRunning(IBID_DISKIMAGEBACKUPEXE, false))
				{
					// Backup manager status is requested only while the disk image backup EXE is
					// running.
					TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.BACKUP_MANAGER_GET, UserDetails.GetUserDetailsObj().sUsername.ToLowerInvariant()));
				}
				#endregion
				#endregion
				// An "updatedotnet" value of "1" is reset to "0". No other value is acted on here.
				string updatedotnet = string.Empty;
				objUtil.ReadUserProfile(@UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "updatedotnet", ref updatedotnet);
				if (updatedotnet == "1")
				{
					objUtil.WriteUserProfile(@UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "updatedotnet", "0");
				}
                // For APP_ID "1", IsSubAccount is true only when SUBACC equals "true" ignoring
                // case: "True" gives true, while empty or "1" gives false.
                if (APP_ID == "1")
                {
                    string SUBACC = string.Empty;
                    objUtil.ReadUserProfile(@UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\" + UserDetails.GetUserDetailsObj().sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref SUBACC);
                    if (SUBACC.ToLowerInvariant() == "true")
                    {
                        IsSubAccount = true;
                    }
                    else
                    {
                        IsSubAccount = false;
                    }
                }
				OnlineBackupControl.UpdateBackupSetLockSettings();
				rdbOnlineBackup.Checked = true;
				// The snapshots icon is visible only for a non-private-cloud user on a dedup
				// server; every other combination hides it.
				if (UserDetails.GetUserDetailsObj().bPrivateCloud)
				{
					pic_Snapshots.Visible = false;
				}
				else
				{
					if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
					{
						pic_Snapshots.Visible = true;
					}
					else
					{
						pic_Snapshots.Visible = false;
					}
				}
			}

			catch (Exception ex)
            {
				Write_Trace("LoadUserDetails: " + ex.Message);
            }
        }

		/// <summary>
		/// Reads the stored username from the common ini, then reads IsEnumerateFromDB from that
		/// user's server ini. When the setting is missing it writes "0" as the default, so the file
		/// holds an explicit value afterwards.
		/// </summary>
		private void SetEnumerationType()
        {
			string username = string.Empty;
			objUtil.ReadUserProfile(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref username);
			string isEnum = string.Empty;
			objUtil.ReadUserProfile(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "IsEnumerateFromDB", ref isEnum);

			if (string.IsNullOrEmpty(isEnum))
			{
				isEnum = "0";
				objUtil.WriteUserProfile(IDComponent.Utility.Util.GetLocalPath() + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "IsEnumerateFromDB", 0.ToString());
			}
		}

		/// <summary>
		/// Writes checksum files into the user's folder and returns without writing anything on a
		/// forced login.
		/// </summary>
		private void CreateChecksumfiles()
        {
			GlobalOperation GlobalOp = new GlobalOperation();
			string operations = string.Empty;
            try
            {
				if (IsForcedLogin) { return; }
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
                // The checksum is taken over the encoded, invariant-lower-cased username and
                // written in ASCII to the file named username + "_chk".
                string encodedpwd = IDComponent.Utility.Util.GetEncodedString(GlobalOp.sUsername.ToLower(CultureInfo.InvariantCulture));
                string chksum = IDComponent.Utility.Util.CreateChecksumForString(encodedpwd);
                // An empty checksum ends the method before any file is written.
                if (string.IsNullOrEmpty(chksum)) { return; }
                objUtil.WriteFile(GlobalOp.sAppPath + IBCOMMON + "\\" + GlobalOp.sUsername + "\\", GlobalOp.sUsername + "_chk", chksum, System.Text.Encoding.ASCII);
                objUtil.File_ReadLineAll(GlobalOp.sAppPath + IBCOMMON + "\\" + GlobalOp.sUsername + "\\", "ibwtemptxt", false, System.Text.Encoding.Unicode, 0, ref operations);
                // A second checksum is written to ibwtemptxt_chk only when ibwtemptxt has content;
                // an empty file leaves any previous _chk file as it was.
                if (!string.IsNullOrEmpty(operations))
                {
                    string hck = IDComponent.Utility.Util.CreateChecksumForString(operations);
                    if (string.IsNullOrEmpty(hck)) { return; }
                    objUtil.WriteFile(GlobalOp.sAppPath + IBCOMMON + "\\" + GlobalOp.sUsername + "\\", "ibwtemptxt_chk", hck, System.Text.Encoding.ASCII);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("CreateChecksumfiles: " + ex.Message);
            }
        }

		/// <summary>
		/// Starts every loader thread and returns without joining any of them, so all of them run
		/// concurrently with the UI thread and finish in no fixed order.
		/// </summary>
		private void CommonThreadStart()
		{
			// Hidden up front; GetDeviceList decides later whether to fill the combo or keep it
			// hidden.
			cmbbox_DeviceList.Visible = false; //To avoid device being shown when logged in using diff account
			GlobalOperation GlobalOp = new GlobalOperation();

            Thread thread3 = new Thread(new ThreadStart(new ClientEVSOperations.EVSDBStatus().UpdateDBStatus));
            thread3.Start();

			// The flag is reset before the check thread starts, so it reads false until
			// ParseIsWhitelistApi sees a SUCCESS response.
			IDComponent.Utility.Util.IS_WHITELISTED = false;
			Thread threadValidateIPAddress = new Thread(() =>
			{
				IsWhiteListDevice(GlobalOp.sEXEPath, GlobalOp.sAppPath, GlobalOp.sUsername, GlobalOp.sPassword);
			});
			threadValidateIPAddress.Start();

			Thread thread = new Thread(new ThreadStart(this.GetDeviceListandInitialiseRemoteTreeAndGetLastIndex)) { Name = "threadGetDeviceListandInitRemoteTree" };
			thread.Start();
			// A 50 ms pause separates starting the device-list thread from the browse-tree thread;
			// neither is waited on.
			Thread.Sleep(50);
			Thread thread2 = new Thread(new ThreadStart(this.InitializeBrowseTree));
			thread2.Start();
			Thread threadCalQuota = new Thread(new ThreadStart(this.CalculateQuota));
			threadCalQuota.Start();

            Thread threadGetPortableQuota = new Thread(new ThreadStart(this.GetPortableQuato));
            threadGetPortableQuota.Start();

			//to Check CPU throttling check
			new Thread(() =>
			{
				// Version 6.2 and above (for example 6.2.9200) writes ISCPUTHROTTLE "1" and
				// queries LSO status through the form's own objUtil, while 6.1.7601 writes "0".
				IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
				// The full version is compared; 6.2 and later pass.
				if (System.Environment.OSVersion.Version >= new Version(6, 2))
				{
					objUtil.WriteUserProfile(GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "ISCPUTHROTTLE", "1");
					this.objUtil.GetLSOstatus();

				}
				else
				{
					objUtil.WriteUserProfile(GlobalOp.sAppPath + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "ISCPUTHROTTLE", "0");
				}

			}).Start();

		}

		/// <summary>
		/// Starts the work on a new thread and waits up to the timeout with Join. It returns true
		/// if the thread finished in time; on timeout it aborts the thread and returns false.
		/// Exceptions raised while starting or joining are traced and also give false.
		/// </summary>
		private bool RunWithTimeout(ThreadStart threadStart, TimeSpan timeout)
		{
			try
			{
				Thread thread = new Thread(threadStart);
				thread.Start();
				bool isFinished = thread.Join(timeout);
				if (!isFinished)
					thread.Abort();

				return isFinished;
			}
			catch (Exception ex)
			{
				objUtil.Write_Trace("error in RunWithTimeout : " + ex);
				return false;
			}
		}

		/// <summary>
		/// Sets IS_WHITELISTED from the JSON reply. A non-JSON reply makes JObject.Parse throw, and
		/// that exception reaches IsWhiteListDevice's catch.
		/// </summary>
		private void ParseIsWhitelistApi(string strOutVal)
		{
			JObject canditateIP = JObject.Parse(strOutVal);
			// A message of exactly "SUCCESS" sets the flag to true and returns. The ip and
			// is_trusted values are read from desc but do not change the result.
			if ((string)canditateIP["message"] == "SUCCESS")
			{
				JObject desc = (JObject)canditateIP["desc"];
				string ip = (string)desc["ip"];
				bool is_trusted = (bool)desc["is_trusted"];
				IDComponent.Utility.Util.IS_WHITELISTED = true;
				return;
			}
			else
			{
				// On any other message, a reply whose text mentions ip or is_trusted is read as an
				// object. Otherwise desc is a plain error string and gets traced; for example
				// {"message":"FAIL","desc":"denied"} traces "denied".
				if (canditateIP.ToString().Contains("ip") || canditateIP.ToString().Contains("is_trusted"))
				{
					JObject desc = (JObject)canditateIP["desc"];
					string ip = (string)desc["ip"];
					bool is_trusted = (bool)desc["is_trusted"];
				}
				else
				{
					string desc = (string)canditateIP["desc"];
					objUtil.Write_Trace("Error : WhitelistApi response has error : " + desc);
				}
			}
			// Every non-SUCCESS path ends here with the flag false.
			IDComponent.Utility.Util.IS_WHITELISTED = false;
		}

		/// <summary>
		/// Posts the encrypted credentials to the trusted-IP check endpoint and returns the raw
		/// response through strOutVal. Any exception is traced and rethrown to the caller.
		/// </summary>
		private void IsWhiteListApi(string LOCALPATH, string FILEPATHNAME, string userName, string password, out string strOutVal)
		{
			IDComponent.Connect.HttpConnect httpCls = new IDComponent.Connect.HttpConnect(LOCALPATH, FILEPATHNAME);

			try
			{
				objUtil.Write_Trace(" IsWhiteListApi initialized");
				// The retrieval log file name carries the day of the month, so day 7 writes to
				// DedupRetrieval_7.
				IDComponent.Utility.UtilDedup.Instance.WriteRetrivalLog("IsWhiteListApi initialized", "DedupRetrieval_" + DateTime.Now.Day, LOCALPATH);


				string uri = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("TomcatServerName");
				string serviceurl = "/newvault/login/trusted/check/ip";
				byte[] audit_key = null;
				// Username and password are encrypted separately with AESEncrypt and the same
				// UTF-8 key bytes. audit_key is set back to null between the two calls so each one
				// starts from a null ref.
				string encryptedUserName = IDComponent.Utility.Util.AESEncrypt(Encoding.UTF8.GetBytes(userName), Encoding.UTF8.GetBytes("YOUR_16_BYTE_KEY"), ref audit_key);
				audit_key = null;
				string encryptedPassword = IDComponent.Utility.Util.AESEncrypt(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes("YOUR_16_BYTE_KEY"), ref audit_key);
				Dictionary<string, string> dicinput = new Dictionary<string, string>();
				dicinput.Add("username", encryptedUserName);
				dicinput.Add("password", encryptedPassword);
				// The body is a JSON object holding only the encrypted username and password, sent
				// with content type application/json to the server name read from the resource
				// dictionary.
				httpCls.ExecutePost(uri, serviceurl, JObject.FromObject(dicinput).ToString(), false, "POST", out strOutVal, "application/json");

			}
			catch (Exception ex)
			{
				objUtil.Write_Trace("error in IsWhiteListApi : " + ex);
				throw ex;
			}
		}
		/// <summary>
		/// Runs IsWhiteListApi with a two-minute limit. A timeout or an empty reply sets the flag
		/// false, and a non-empty reply is logged in encrypted form and then parsed. Any exception
		/// is traced, leaving the flag at its current value.
		/// </summary>
		private void IsWhiteListDevice(string exepath, string apppath, string username, string password)
		{
			try
			{
				string strOutVal = "";
				// strOutVal is captured by the lambda and read only after RunWithTimeout returns,
				// so it holds the reply only when the call finished in time.
				bool isSuccess = RunWithTimeout(() =>
				{
					IsWhiteListApi(exepath, apppath, username, password, out strOutVal);
				}, TimeSpan.FromMinutes(2));

				if (!isSuccess)
				{
					objUtil.Write_Trace("Error : Time out error from Iswhitelistapi ");
					IDComponent.Utility.Util.IS_WHITELISTED = false;
					return;
				}
				else if (!string.IsNullOrEmpty(strOutVal))
				{
					objUtil.Write_Trace("Successfully got script Iswhitelistapi ");
					objUtil.Write_Trace(IDComponent.Utility.Util.EncryptString(strOutVal));
				}
				else
				{
					IDComponent.Utility.Util.IS_WHITELISTED = false;
					return;
				}
				ParseIsWhitelistApi(strOutVal);
			}
			catch (Exception ex)
			{
				objUtil.Write_Trace("error in IsWhiteListDevice : " + ex);
			}
		}

		/// <summary>
		/// Runs the "getdevicelist" operation and parses its output file into device entries.
		/// success becomes true only when the command succeeds and ReadOutputFileContent_REST
		/// reports success. On command failure, or on an exception, the method returns the list it
		/// has, with success false.
		/// </summary>
		private List<IDComponent.Utility.ComboBoxItemDeviceID> InvokeDeviceListCommand(GlobalOperation GlobalOp, out bool success)
		{
			success = false;
			IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
			List<IDComponent.Utility.ComboBoxItemDeviceID> deviceIDNodes = new List<IDComponent.Utility.ComboBoxItemDeviceID>();
			try
			{
				GlobalOp.OpType = "getdevicelist";
				// A fresh GUID names this call's output and error files, so concurrent calls do
				// not read each other's Outfile_DeviceList file.
				string guid = Guid.NewGuid().ToString();
				CreateOutPutAndErrorFiles(GlobalOp, objUtil, guid);
				GlobalOp.nPortable = UserDetails.IDRIVEAPPLICATION;
				// The terminate file is reset to "0" before the command runs, with four retries
				// and "//" as the destination path.
				WriteTerminateFile(GlobalOp.sTerminateFile, "0");
				GlobalOp.bIsLocalBackup = false;
				GlobalOp.nTotRetryCount = 4;
				GlobalOp.sDestPath = "//";
				string strXML = string.Empty;
				CallBackResult result = new CallBackResult(GlobalOp, strXML) { IsSuccess = true };

				var searchMethod = new IDComponent.Utility.GlobalType.SearchMethods() { };
				var renameDetail = new IDComponent.Utility.GlobalType.RenameDetail() { };
				string result1 = "";

				if (!m_threadExcute.ThreadInterface(GlobalOp, searchMethod, renameDetail, ref result1, false))
				{
					Write_Trace("[DeviceList] DeviceList command failure");
					result.IsSuccess = false;
					IDComponent.Utility.Util objmsgbox = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath, IDComponent.Utility.Util.CurrentUser(GlobalOp.sLogPath));
					// The private-key screen appears only when the failure text equals "encryption
					// verification failed" ignoring case.
					if (result1.ToLowerInvariant() == "encryption verification failed")
					{
						UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "");
						string objOld_key = "";
						objmsgbox.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref objOld_key);
						// StatusKey "1", empty or null shows the private-key screen with its
						// fourth argument true, and "0" shows it with false. Any other value shows
						// the message box only.
						if ((objOld_key == "1") || (objOld_key == "") || (objOld_key == null))
						{
							ShowPrivateKeyScreen(frmLogin, GlobalOp.sUsername, GlobalOp.sPassword, true, true);
						}
						else if (objOld_key == "0")
						{
							ShowPrivateKeyScreen(frmLogin, GlobalOp.sUsername, GlobalOp.sPassword, false, true);
						}
					}
					return deviceIDNodes;
				}
				success = ReadOutputFileContent_REST(GlobalOp.sAppPath + GlobalOp.sLocalTemp + "\\" + "Outfile_DeviceList_" + guid + ".txt", ref deviceIDNodes);

			}
			catch (Exception ex)
			{
				objUtil.Write_Trace("Error in InvokeDeviceListCommand : " + ex);
			}
			return deviceIDNodes;
		}

		/// <summary>
		/// Does work only on a dedup server. Otherwise it hides the device combo and, if the remote
		/// tree has children, selects the first one and refreshes the tree.
		/// </summary>
		private void GetDeviceList(bool isFirstCall = false)	
		{
			if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
			{
				try
				{
					Write_Trace("[DeviceList] Inside GetDeviceList");
					List<IDComponent.Utility.ComboBoxItemDeviceID> deviceIDNodes = new List<IDComponent.Utility.ComboBoxItemDeviceID>();
					GlobalOperation GlobalOp = new GlobalOperation();
					IDComponent.Utility.Util objutil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
					bool isAdoptionRequired = false;
					// The device list is fetched from the server on the first call or whenever
					// local restore is not selected. Otherwise it comes from the local
					// dbpaths.xml.
					if ((isFirstCall == true) || (rbLocalRestore.Checked == false))
					{
						bool success = true;
						deviceIDNodes = InvokeDeviceListCommand(GlobalOp, out success);
						string deviceId = string.Empty;
						string serverRoot = string.Empty;
						// A failed listing switches to LinkComputer and stops here, so no combo is
						// filled.
						if (!success)
						{
							LinkComputer();
							return;
						}

						//if no device ids present then request for new bucket
						if (deviceIDNodes.Where(item => item.IsDesktopBucket).Count() == 0)
						{
							// When none of the entries is a desktop bucket, a new bucket is
							// requested and its ID becomes the current device.
							deviceId = RequestForNewBucket(deviceIDNodes, GlobalOp, objutil);
						}
						else
						{
							//Load in device id fields in the app config file
							objutil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DeviceId", ref deviceId);
							// Resolves the device ID in order: the server ini, then the registry,
							// then GetDeviceInfo. A value found in the registry or through
							// GetDeviceInfo is written back to the ini so the next lookup hits the
							// first source.
							if (string.IsNullOrEmpty(deviceId))
							{
								object id = null;
								id = IDComponent.Utility.Util.ReadFromRegistry("HKEY_CURRENT_USER", "Software\\" + IDREGPATH + "\\" + GlobalOp.sUsername + "\\", "D_ID");
								object serverRootRegValue = IDComponent.Utility.Util.ReadFromRegistry("HKEY_CURRENT_USER", "Software\\" + IDREGPATH + "\\" + GlobalOp.sUsername + "\\", "SR_ROOT");
								// Registry values are used only when both D_ID and SR_ROOT exist;
								// a lone device ID is ignored.
								if ((id != null) && (serverRootRegValue != null))
								{
									deviceId = id.ToString();
									serverRoot = serverRootRegValue.ToString();
									objutil.WriteUserProfile(GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + GlobalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "DeviceId", deviceId);
									objutil.WriteUserProfile(GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + GlobalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "ServerRoot", serverRoot);
								}
								else
								{
									deviceId = (objUtil.GetDeviceInfo(GlobalOp.sUsername)).DeviceID;
									serverRoot = (objUtil.GetDeviceInfo(GlobalOp.sUsername)).ServerRoot;
									if (!string.IsNullOrEmpty(deviceId) && !string.IsNullOrEmpty(serverRoot))
									{
										objutil.WriteUserProfile(GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + GlobalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "DeviceId", deviceId);
										objutil.WriteUserProfile(GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + GlobalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "ServerRoot", serverRoot);
										objUtil.WriteDeviceIdToRegistry(deviceId, serverRoot, GlobalOp.sUsername, false);
									}
								}
							}

							// An unresolved ID, or one absent from the fetched list, marks
							// adoption as required.
							if (string.IsNullOrEmpty(deviceId))
							{
								isAdoptionRequired = true;
							}
							else if (deviceIDNodes.All(item => item.DeviceID != deviceId))
							{
								// For auto-login from another source, a device mismatch logs the
								// user off and sends a remote-manage stop instead of adopting.
								if (frmLogin.currentLoginSource == Login.LoginSource.FROM_AUTO_LOGIN_OTHERS)
								{
									objUtil.Write_Trace("Device listing failed as no match found because of Adopt");
									LogOffFromAccount();
									TCPClientWrapper.Instance.SendMessage(new RemoteManageStopCommand(GlobalOp.sUsername, GlobalOp.sprofilename, string.Empty));
									return;
								}
								isAdoptionRequired = true;
							}
						}

						//Invokes the adoption procedure, if required
						if (isFirstCall && isAdoptionRequired && !(frmLogin.Visible))
						{
							// Adoption happens only on the first call while the login form is
							// hidden. AdoptPC is marshalled to the UI thread when needed, and its
							// result is captured in the closure.
							bool isAdoptionSuccessfull = false;
							if (this.InvokeRequired)
							{
								this.Invoke(new MethodInvoker(() =>
								{
									isAdoptionSuccessfull = AdoptPC(deviceIDNodes, isFirstCall);
								}));
							}
							else
							{
								isAdoptionSuccessfull = AdoptPC(deviceIDNodes, isFirstCall);
							}
							// After a successful adoption the stored device ID and server root are
							// read again and the list is refetched. The default backup set is then
							// announced as MODIFIED, and the adoption flag is cleared.
							if (isAdoptionSuccessfull)
							{
								objutil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + GlobalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "DeviceId", ref deviceId);
								objutil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + GlobalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "ServerRoot", ref serverRoot);
								bool successInCall = true;
								deviceIDNodes = InvokeDeviceListCommand(GlobalOp, out successInCall);
								if (!successInCall)
								{
									return;
								}
                                TCPClientWrapper.Instance.SendMessage(new BackupSetContentChanged(GlobalOp.sUsername, DEFAULT_BKPSET, false, IDComponent.MFTEnumeration.BackupSetChangeType.MODIFIED, new List<string>() { }, string.Empty, IDComponent.MFTEnumeration.EnumRequestSource.CLIENT)
                                { ProfileName = IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename()) });
                                isAdoptionRequired = false;
							}
						}
						else if (isAdoptionRequired)
						{
							// Adoption is required but cannot run here (not the first call, or the
							// login form is showing), so the computer is linked instead.
							objutil.Write_Trace("Device list is failed logging off from account due to invalid device-id");
							LinkComputer();
						}

						if (!isAdoptionRequired)
						{
							// The combo is filled on the UI thread. Local restore is checked again
							// there because it may have changed while the listing was running.
							if (cmbbox_DeviceList.InvokeRequired)
							{
								this.Invoke((MethodInvoker)delegate
								{
                                    if (rbLocalRestore.Checked == false)
                                    {
                                        FillComboDeviceList(deviceIDNodes, deviceId);
                                    }
                                });
							}
							else
							{
                                if (rbLocalRestore.Checked == false)
                                {
                                    FillComboDeviceList(deviceIDNodes, deviceId);
                                }
							}
						}
					}
					else
					{
						// For local restore the entries come from dbpaths.xml under
						// Local\<username>\ on the portable drive, and the device ID comes from
						// GetDeviceInfo without any server call.
						ReadOutputFileContentforLocalBkp(IDComponent.Utility.Util.ConvertToWinPath(objutil.GetPortableDrive(objutil.APPDATA_PATH) + ELMERAIDRIVE + @"Local\" + GlobalOp.sUsername + @"\dbpaths.xml"), ref deviceIDNodes);
						string serverRoot = (objutil.GetDeviceInfo(GlobalOp.sUsername)).ServerRoot;
						string deviceId = (objutil.GetDeviceInfo(GlobalOp.sUsername)).DeviceID;
						if (cmbbox_DeviceList.InvokeRequired)
						{
							this.Invoke((MethodInvoker)delegate
							{
								FillComboDeviceList(deviceIDNodes, deviceId);
							});
						}
						else
						{
							FillComboDeviceList(deviceIDNodes, deviceId);
						}
					}
					
				}
				catch (Exception ex)
				{
					Write_Trace("Exception in GetDeviceList:" + ex.ToString());
				}
			}
			else
			{
				if (cmbbox_DeviceList.InvokeRequired)
				{
					this.Invoke((MethodInvoker)delegate
					{
						cmbbox_DeviceList.Visible = false;
					});
				}
				else
				{
					cmbbox_DeviceList.Visible = false;
				}

				// With no device list on a non-dedup server, the first remote root is selected so
				// the tree still shows content, and the pending-refresh flag is cleared.
				if (_treeView_Remote.Root.Children.Count > 0)
				{
					_treeView_Remote.SelectedNode = _treeView_Remote.Root.Children[0];
					RefreshTree(_treeView_Remote);
					m_bRefreshRemoteTree = false;
				}
			}
		}
		#endregion
	}
}
