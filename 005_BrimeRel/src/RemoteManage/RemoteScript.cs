/*
 * Handles remote-management requests for restores and for client settings. RestoreProcess reads
 * the cmd attribute of a websocket request and picks an action. Each action reads or writes small
 * Unicode text files under the application data folder, and a restore also builds a parameter
 * structure that a background thread hands to the application command channel. Restore and stop
 * share the per-user restore_term file: a restore sets it to "0" before starting, and a stop with
 * prgtype 3 writes "3" into it. SettingsReadWrite maps request attribute names to INI keys and
 * sends each key to the common INI, the per-user server INI, the AUTOPAUSE section or a dedicated
 * file, both when writing and when reading every value back as one item element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Threading;
using RemoteManagement.RemoteManageUtil;
using ExchDBBkp;
using System.IO;
namespace BrimeRel.RemoteManage
{
	/// <summary>
	/// Property bag of five strings. The constructor starts each one as an empty string instead of
	/// null, so callers can compare or concatenate them without a null check.
	/// </summary>
	public class MasterPropInfo
	{
		public MasterPropInfo()
		{
			AttributeName = string.Empty;
			ID = string.Empty;
			Type = string.Empty;
			Value = string.Empty;
			BkpsetName = string.Empty;
		}
		public string AttributeName { get; set; }
		public string ID { get; set; }
		public string Type { get; set; }
		public string Value { get; set; }
		public string BkpsetName { get; set; }
	}
	/// <summary>
	/// Serves restore-related remote requests for one application data path and executable path.
	/// Every file it touches lives under APPPATH + IBCOMMON + "\\", and per-user files sit one
	/// folder deeper, under the user name.
	/// </summary>
	class RestoreProcess
	{
		/// <summary>
		/// Shared helper built once in the constructor from the same two paths. Every file read and
		/// write in this class goes through it.
		/// </summary>
		IDComponent.Utility.Util objUtil;
		string APPPATH = string.Empty;
		string EXEPATH = string.Empty;
		/// <summary>
		/// Name of the common subfolder, read from the resource dictionary. It is joined directly
		/// after APPPATH, so APPPATH must already end with a separator.
		/// </summary>
		string IBCOMMON = string.Empty;
		/// <summary>
		/// File name of the encrypted private key. It is read from the user's folder only for local
		/// restores.
		/// </summary>
		string PVT_KEY = string.Empty;
		public RestoreProcess(string apppath, string exepath)
		{
			APPPATH = apppath;
			EXEPATH = exepath;
			IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
			PVT_KEY = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("PvtKeyFile");
			objUtil = new IDComponent.Utility.Util(apppath, exepath);
		}
		/// <summary>
		/// Returns the XML reply for one request, or an empty string when cmd is missing, unknown,
		/// or an exception occurs. Matching on cmd ignores case: "Restore" and "restore" take the
		/// same branch.
		/// </summary>
		public string ProcessRestoreRequest(WebsockRequest requestdetails)
		{
			string replyMsg = string.Empty;
			string requesttype = string.Empty;
			try
			{
				requesttype = IDComponent.Utility.Util.GetAttributeValue("cmd=\"", requestdetails.request);
				if (!string.IsNullOrEmpty(requesttype))
				{
					string restorePath = string.Empty;
					switch (requesttype.ToLowerInvariant())
					{
						case "getpath":
							// Reads the shared restore destination that setpath and
							// ParseRestoresetData write. The stored text is echoed back inside a
							// setpath reply.
							objUtil.Read_File(APPPATH + IBCOMMON + "\\", "RestoreDestination.txt", ref restorePath);
							replyMsg = "<item cmd=\"setpath\" path=\"" + restorePath + "\"/>";
							break;
						case "setpath":
							restorePath = IDComponent.Utility.Util.GetAttributeValue("path=\"", requestdetails.request);
							// An empty path leaves the stored destination untouched. The reply is
							// still ok and the notification below is still sent.
							if (!string.IsNullOrEmpty(restorePath))
								objUtil.WriteFile(APPPATH + IBCOMMON + "\\", "RestoreDestination.txt", restorePath, Encoding.Unicode);
							replyMsg = "<item cmd=\"ok\"/>";
							// Tells the profile's UI side that restore settings changed. The false
							// flag here is set to true by the restore branch.
							IDComponent.TCPIP.Instance.SendMessage(new IDComponent.TCP.RemoteManageRestoreCommand(requestdetails.username, requestdetails.profilename, false, "restorecmd") { ProfileName = requestdetails.profilename, IsProfileSpecific = true });
							break;
						case "restore":
						case "lrestore":
							// The reply is fixed to ok before parsing runs. ParseRestoresetData
							// catches its own exceptions and may return early, so the caller gets
							// ok even when no restore starts.
							replyMsg = "<item cmd=\"ok\"/>";
							// "lrestore" gives islocalrestore = true and "restore" gives false.
							// That flag selects the set file, and the password and key source,
							// inside ParseRestoresetData.
							ParseRestoresetData(requestdetails, requesttype.ToLowerInvariant() != "restore");
							IDComponent.TCPIP.Instance.SendMessage(new IDComponent.TCP.RemoteManageRestoreCommand(requestdetails.username, requestdetails.profilename, true, "restorecmd") { ProfileName = requestdetails.profilename, IsProfileSpecific = true });
							break;
						case "stop":
							string scheduletermfile = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("scheduletermfile");
							string scheduleRescheduletermfile = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("schedulerestoretermfile");
							string stoppogtype = IDComponent.Utility.Util.GetAttributeValue("prgtype=\"", requestdetails.request);
							string userName = requestdetails.username;
							// Each program type writes "3" into its own termination file. Type 1
							// covers both the local and online backup files. Any other prgtype
							// writes nothing, yet the reply is still ok.
							switch (stoppogtype)
							{
								case "1":
									objUtil.WriteintoUTF8file(APPPATH, "Localbackup_term_" + userName + ".txt", "3", true);
									objUtil.WriteintoUTF8file(APPPATH, "backup_term_" + userName + ".txt", "3", true);
									break;
								case "2":
									objUtil.WriteintoUTF8file(APPPATH, scheduletermfile, "3", true);
									break;
								case "3":
									// The same restore_term_<user>.txt file that
									// ParseRestoresetData resets to "0" and passes to the restore
									// as its close file.
									objUtil.WriteintoUTF8file(APPPATH, "restore_term_" + userName + ".txt", "3", true);
									break;
								case "4":
									objUtil.WriteintoUTF8file(APPPATH, scheduleRescheduletermfile, "3", true);
									break;
							}
							replyMsg = "<item cmd=\"ok\"/>";
							break;
						case "getrestoreset":
							replyMsg = GetRestoreSetContent(requestdetails.username);
							break;
					}
				}
			}
			catch (Exception ex)
			{
			}
			return replyMsg;
		}
		/// <summary>
		/// Returns two item lines, online first and then local. Each holds the stored set file with
		/// sizes removed. If one read fails, that item carries whatever text was gathered before
		/// the failure.
		/// </summary>
		private string GetRestoreSetContent(string username)
		{
			string returnMsg = string.Empty;
			try
			{
				returnMsg += string.Format("<item type=\"{0}\" content=\"{1}\"/>", "online", GetRestoreitemswithoutFilesize(APPPATH + IBCOMMON + "\\" + username + "\\", "RestoresetData.txt")) + Environment.NewLine;
				returnMsg += string.Format("<item type=\"{0}\" content=\"{1}\"/>", "local", GetRestoreitemswithoutFilesize(APPPATH + IBCOMMON + "\\" + username + "\\", "LocalRestoreSet.txt"));
			}
			catch { }
			return returnMsg;
		}
		/// <summary>
		/// Reads a Unicode set file and cuts each line at its last colon. For example,
		/// "docs\a.txt:2048" becomes "docs\a.txt", and a line with no colon is kept whole.
		/// Splitting on the separate CR and LF characters with RemoveEmptyEntries also drops blank
		/// lines. Every kept line ends with a newline.
		/// </summary>
		private string GetRestoreitemswithoutFilesize(string path, string filename)
		{
			string itemcontent = string.Empty;
			String itemWithoutFilesize = String.Empty;
			try
			{
				objUtil.File_ReadLineAll(path, ("\\" + filename), false, System.Text.Encoding.Unicode, 0, ref itemcontent);
				var itemLines = itemcontent.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
				foreach (var item in itemLines)
				{
					if (item.Contains(":"))
						itemWithoutFilesize = itemWithoutFilesize + item.Substring(0, item.LastIndexOf(":")) + Environment.NewLine;
					else itemWithoutFilesize = itemWithoutFilesize + item + Environment.NewLine;
				}
			}
			catch (Exception ex)
			{ }
			return itemWithoutFilesize;
		}
		/// <summary>
		/// Saves the request's backup-set content, builds the restore parameters, and starts the
		/// restore on a new thread. It returns as soon as that thread starts. Any exception is
		/// swallowed, and in that case no restore is launched.
		/// </summary>
		public void ParseRestoresetData(WebsockRequest requestdetails, bool islocalrestore)
		{
			IDComponent.Utility.GlobalType.StructParams structParam = new IDComponent.Utility.GlobalType.StructParams();
			string bksetfile = string.Empty;
			try
			{
				string request = requestdetails.request;
				string bksetcontent = IDComponent.Utility.Util.GetAttributeValue("content=\"", request);
				string destpath = IDComponent.Utility.Util.GetAttributeValue("path=\"", request);
				string device_id = string.Empty;
				// Only the exact text "1" turns on snapshot mode. Any other value, or a missing
				// attribute, means a normal restore.
				bool SnapshotFlg = IDComponent.Utility.Util.GetAttributeValue("IsSnapShotRestore=\"", request) == "1" ? true : false;
				structParam.sUsername = requestdetails.username;
				structParam.IsDedupServer = IDComponent.Utility.UtilDedup.Instance.IsDedupServerUser(requestdetails.username);
				// Dedup-server users must send a device_id. A missing id, or the literal text
				// "null", is logged and ends the call before any file is written.
				if (structParam.IsDedupServer)
				{
					device_id = IDComponent.Utility.Util.GetAttributeValue("device_id=\"", request);
					if (string.IsNullOrEmpty(device_id) || device_id == "null")
					{
						RemoteLog.Write_Trace("Device id error for RM restore");
						return;
					}
					// The id is read again and wrapped in the fixed prefix and suffix shown. The
					// wrapped form is what goes into structParam.deviceId.
					device_id = "5c0b" + IDComponent.Utility.Util.GetAttributeValue("device_id=\"", request) + "4b5z";
				}
				// Snapshot mode takes precedence: a snapshot restore uses ListViewRestoreSet.txt
				// even when the request was lrestore.
				if (SnapshotFlg)
				{
					bksetfile = "ListViewRestoreSet.txt";
				}
				else if (islocalrestore)
					bksetfile = "LocalRestoreSet.txt";
				else
					bksetfile = "RestoresetData.txt";
				// A non-empty destination overwrites the same shared RestoreDestination.txt that
				// getpath reads.
				if (!string.IsNullOrEmpty(destpath))
					objUtil.WriteFile(APPPATH + IBCOMMON + "\\", "RestoreDestination.txt", destpath, Encoding.Unicode);
				if (SnapshotFlg)
				{
					List<String> result = new List<String>();
					// Rewrites each snapshot line that contains a colon using its first, second
					// and last colon fields. If the second field is one character, the padding is
					// "00"; otherwise it is "0". For example, "f.txt:7" becomes
					// "f.txt_IBVER007:7". Lines without a colon are kept as they are.
					foreach (var part in bksetcontent.Split(new string[] { Environment.NewLine }, StringSplitOptions.None))
					{
						if (part.Contains(":"))
						{
							string[] split = part.Split(':');
							// A line with a single colon still has two fields, so split[1] exists.
							// A line with more colons uses only its first, second and last fields.
							string ibver = (split[1].Length == 1) ? "00" : "0";
							result.Add(split.FirstOrDefault() + "_IBVER" + ibver + split.LastOrDefault() + ":" + split[1]);
						}
						else
							result.Add(part);
					}
					bksetcontent = String.Join(Environment.NewLine, result);
				}
				// The set file is written into the user's own folder. sBksetFile below points to
				// this same path, so the restore reads exactly what was just saved.
				objUtil.WriteFile(APPPATH + IBCOMMON + "\\" + structParam.sUsername + "\\", bksetfile, bksetcontent, Encoding.Unicode);
				structParam.sUsername = requestdetails.username;
				structParam.sDestination = destpath;
				// Retry count handed to the restore command.
				structParam.nRetryCnt = 26;
				structParam.sOpType = "Restore";
				structParam.OpName = "restore";
				structParam.bProxy = objUtil.GetProxyStatus();
				structParam.deviceId = device_id;
				if (!islocalrestore)
				{
					string multi_engine = string.Empty;
					string sIBWinBriveDorINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
					string sBriveDorElmeRaBriveDorKey = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
					// For online restores, multi-engine stays on unless the MULTIENGINE key holds
					// something other than empty or "1".
					objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", sIBWinBriveDorINI, sBriveDorElmeRaBriveDorKey, "MULTIENGINE", ref multi_engine);
					structParam.bMultiEngine = (string.IsNullOrEmpty(multi_engine) || multi_engine == "1");
					structParam.bIsLocalBackup = false;
					// Online restores get the password and private key through this helper. Local
					// restores read both from files in the user's folder instead.
					objUtil.ReadEvsEncPswdPvtKey(requestdetails.username, false, ref structParam.sPassword, ref structParam.sPvtKey);
				}
				else
				{
					string pswd = string.Empty, pvtkey = string.Empty;
					structParam.bIsLocalBackup = true;
					// Local restores point at the portable storage folder for this user.
					structParam.sPortablePath = objUtil.GetPortablePath(APPPATH) + requestdetails.username + "\\";
					// The user's password file is named after the trimmed user name and decrypted
					// before use.
					objUtil.Read_File(APPPATH + IBCOMMON + "\\" + requestdetails.username.Trim() + "\\", requestdetails.username.Trim() + ".txt", ref pswd);
					structParam.sPassword = IDComponent.Utility.Util.DecryptPwd(pswd);
					objUtil.Read_File(APPPATH + IBCOMMON + "\\" + requestdetails.username + "\\", PVT_KEY, ref pvtkey);
					pvtkey = IDComponent.Utility.Util.DecryptPwd(pvtkey);
					structParam.sPvtKey = pvtkey;
				}
				// The restore watches this file for a stop request. The stop command's prgtype 3
				// writes into the same file.
				structParam.sCLUCloseFile = "restore_term_" + requestdetails.username + ".txt";
				structParam.sCLUTempPath = requestdetails.profilename + "\\RestoreTemp";
				structParam.bNoMirrorTrf = true;
				structParam.sNoMirrorPath = string.Empty;
				structParam.sAppDataPath = APPPATH;
				structParam.sExePath = EXEPATH;
				structParam.sBWFile = string.Empty;
				// The application id comes from resources and is converted to Int16. A value that
				// does not parse throws, and the restore is not started.
				structParam.nAppID = Int16.Parse(IDComponent.Utility.Util.ConvertToType("int16", IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id")));
				structParam.bRsync = false;
				structParam.sPortNum = "443";
				structParam.sBksetFile = APPPATH + IBCOMMON + "\\" + requestdetails.username + "\\" + bksetfile;
				structParam.sCuttoffTime = "";
				structParam.sRestoreVersion = "0";
				structParam.sProfileUser = requestdetails.profilename;
				structParam.org_loc_restore = false;
				structParam.bRsyncEncStorage = false;
				if (SnapshotFlg)
				{
					structParam.IsSnapshotRestore = SnapshotFlg;
					// Snapshot restores start their range at 1 January 1980, converted to the
					// library's long time format. The end date comes from the request's
					// SnapShotEndDate attribute.
					structParam.StartDate = IDComponent.Utility.Util.DatetimeToLong(new DateTime(1980, 1, 1)).ToString();
					string endDate = IDComponent.Utility.Util.GetAttributeValue("SnapShotEndDate=\"", request);
					structParam.EndDate = endDate;
				}
				// Resets the termination file to "0" just before launch, so an earlier stop value
				// of "3" does not end the new restore at once.
				objUtil.WriteintoUTF8file(APPPATH, "restore_term_" + requestdetails.username + ".txt", "0", true);
				IDComponent.Utility.CommandBuilder cmdBld = new IDComponent.Utility.CommandBuilder(structParam);
				string input = cmdBld.ToString();
				// The thread captures input and structParam. It passes the built command line to
				// the profile's main UI as a ShowProcess command, tagged with this process id.
				Thread restorethread = new Thread(delegate () {
					IDComponent.TCPIP.Instance.ProcessApplicationCommands(requestdetails.profilename, (new IDComponent.TCP.ApplicationCommand("MAINUI", IDComponent.TCP.ApplicationCommands.ShowProcess, input, Process.GetCurrentProcess().Id, structParam.sBksetName)));
				});
				restorethread.Start();
			}
			catch (Exception ex) { }
		}
	}
	/// <summary>
	/// Translates between remote settings attributes and INI keys. SettingsMap goes from attribute
	/// name to key, and INIType gives each key a storage kind. Both tables are filled once in the
	/// constructor.
	/// </summary>
	class SettingsReadWrite
	{
		/// <summary>
		/// Storage kind of a key. Common means the shared INI in the common folder, Server means
		/// the user's server INI, AUTOPAUSE means the AUTOPAUSE section of the shared INI, and File
		/// means a dedicated file or helper.
		/// </summary>
		private enum INIWriteType
		{
			Common,
			Server,
			AUTOPAUSE,
			File
		};
		/// <summary>
		/// Keys are request attribute names and values are INI key names. Every value must also be
		/// a key in INIType, or lookups in the read and write methods throw and the remaining
		/// settings are skipped.
		/// </summary>
		private Dictionary<string, string> SettingsMap;
		private Dictionary<string, INIWriteType> INIType;
		string APPPATH = string.Empty, EXEPATH = string.Empty, IBWINSERVERINI = string.Empty, IBWINIDRIVEINI = string.Empty,
					ELMERAIDRIVE = string.Empty, IBCOMMON = string.Empty, OPENFILEPATH = string.Empty, APPID = string.Empty,
					BACKUP_LOCATION = string.Empty;
		public SettingsReadWrite(string apppath, string exepath)
		{
			APPPATH = apppath;
			EXEPATH = exepath;
			IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
			IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
			ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
			IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
			OPENFILEPATH = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("openfilepath");
			SettingsMap = new Dictionary<string, string>();
			INIType = new Dictionary<string, INIWriteType>();
			APPID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
			BACKUP_LOCATION = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackupLocation");
			LoadSettingsMap();
		}
		/// <summary>
		/// Fills both tables. Dictionary.Add throws on a duplicate key, and the catch would then
		/// leave every later entry unloaded.
		/// </summary>
		private void LoadSettingsMap()
		{
			try
			{
				SettingsMap.Add("chk_cdp", "CDPCHECKED");
				SettingsMap.Add("cmb_cdp", "CDPFREQ");
				SettingsMap.Add("cmb_7dayalert", "NoofDays");
				SettingsMap.Add("chk_7dayalert", "SchAlert");
				SettingsMap.Add("chk_pwroff", "SHUTDOWN");
				SettingsMap.Add("chk_wake", "SLEEPMODE");
				SettingsMap.Add("chk_asksave", "RESTORELOC");
				SettingsMap.Add("chk_blockprf", "SingleProfile");
				SettingsMap.Add("chk_update", "AutoUpdateStatus");
				SettingsMap.Add("chk_autopause", "AUTOPAUSECHECK");
				SettingsMap.Add("slide_pcuse", "BANDWIDTHPAUSE");
				SettingsMap.Add("slide_pcnotuse", "PCNOTINUSE");
				SettingsMap.Add("slide_throttle", "BANDWIDTHTHROT");
				SettingsMap.Add("lst_fullexclude", "FullExclude");
				SettingsMap.Add("lst_partexclude", "PartialExclude");
				SettingsMap.Add("txt_mpc", "MPCName");
				SettingsMap.Add("fail_val", "FailPercentValue");
				SettingsMap.Add("ignore_accesserr", "IGNOREPROTECTIONERRORS");
				SettingsMap.Add("chk_cdpDelay", "AUTO_BKP_ENABLED");
				SettingsMap.Add("cmb_cdpDelay", "AUTO_BKP_INTERVAL");
				SettingsMap.Add("verify_bkset", "VerifySelectionDuration");
				SettingsMap.Add("notify_missing", "FailPercentForMissing");
				SettingsMap.Add("missing_val", "FailPercentValueForMissing");
				SettingsMap.Add("chk_multiupld", "MULTIENGINE");
				SettingsMap.Add("check_opnbkp", "USEVSS");

				INIType.Add("CDPCHECKED", INIWriteType.Common);
				INIType.Add("CDPFREQ", INIWriteType.Common);
				INIType.Add("SchAlert", INIWriteType.Server);
				INIType.Add("SHUTDOWN", INIWriteType.Common);
				INIType.Add("SLEEPMODE", INIWriteType.Common);
				INIType.Add("RESTORELOC", INIWriteType.Common);
				INIType.Add("SingleProfile", INIWriteType.Common);
				INIType.Add("NoofDays", INIWriteType.Server);
				INIType.Add("AutoUpdateStatus", INIWriteType.Common);
				INIType.Add("AUTOPAUSECHECK", INIWriteType.Common);
				INIType.Add("PCNOTINUSE", INIWriteType.AUTOPAUSE);
				INIType.Add("BANDWIDTHPAUSE", INIWriteType.AUTOPAUSE);
				INIType.Add("BANDWIDTHTHROT", INIWriteType.Common);
				INIType.Add("FullExclude", INIWriteType.File);
				INIType.Add("PartialExclude", INIWriteType.File);
				INIType.Add("MPCName", INIWriteType.File);
				INIType.Add("FailPercentValue", INIWriteType.Server);
				INIType.Add("IGNOREPROTECTIONERRORS", INIWriteType.Common);
				INIType.Add("AUTO_BKP_ENABLED", INIWriteType.Server);
				INIType.Add("AUTO_BKP_INTERVAL", INIWriteType.Server);
				INIType.Add("VerifySelectionDuration", INIWriteType.Server);
				INIType.Add("FailPercentForMissing", INIWriteType.Server);
				INIType.Add("FailPercentValueForMissing", INIWriteType.Server);
				INIType.Add("MULTIENGINE", INIWriteType.Common);
				INIType.Add("USEVSS", INIWriteType.Common);
			}
			catch (Exception ex)
			{
			}
		}
		/// <summary>
		/// Applies each mapped attribute found in data. Keys are written one by one in map order,
		/// so keys written before an exception stay written. The exception is logged and the rest
		/// are skipped. Empty or null data changes nothing.
		/// </summary>
		public void WritetoINI(string data, string username, string profilename, bool bCallfromMasterChannel)
		{
			IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(APPPATH, EXEPATH, profilename);
			try
			{
				if (string.IsNullOrEmpty(data)) return;
				objUtil.GetRemoteManageLockSettings(username);
				foreach (var item in SettingsMap)
				{
					// The match includes the trailing =" so that cmb_cdp does not match the
					// cmb_cdpDelay attribute.
					if (data.Contains(item.Key + "=\""))
					{
						string attribute = item.Key;
						string replaceStr = SettingsMap[attribute];
						string value = IDComponent.Utility.Util.GetAttributeValue(attribute + "=\"", data);
						if (replaceStr.ToLowerInvariant() == "singleprofile")
						{
							// The request sends 0 or 1. 0 clears the stored value and 1 stores the
							// current profile name. Any other value is written unchanged.
							if (value == "0") value = string.Empty;
							else if (value == "1") value = profilename;
							objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SingleProfile", value);
						}
						else if (attribute.ToLowerInvariant() == "writeintofile")
						{
							if (replaceStr == "txt_openfile")
							{
								objUtil.WriteFile(APPPATH + IBCOMMON + "\\" + username + "\\", OPENFILEPATH, value, Encoding.Unicode);
							}
						}
						else if (INIType[replaceStr] == INIWriteType.File)
						{
							if (replaceStr.ToLowerInvariant() == "fullexclude")
							{
								objUtil.WriteExcludeItems(false, value.Trim());
							}
							else if (replaceStr.ToLowerInvariant() == "partialexclude")
							{
								objUtil.WriteExcludeItems(true, value.Trim());
							}
							else if (replaceStr.ToLowerInvariant() == "mpcname" && !string.IsNullOrEmpty(value.Trim()))
							{
								// The machine name is trimmed and upper-cased. It is then saved to
								// IBMPC.txt, set as the computer name, sent to the server
								// operations manager, and written into the local database XML.
								objUtil.WriteFile(APPPATH + IBCOMMON + "\\" + username + "\\", "IBMPC.txt", value.Trim().ToUpper(), Encoding.Unicode);
								objUtil.SetCompName(username, value.Trim().ToUpper(), true);
								IDComponent.TCP.ServerOperationsManager.Instance.UpdateMPCName(profilename, value.Trim().ToUpper());
								var portablePath = objUtil.GetPortablePath(objUtil.APPDATA_PATH) + username + "\\";
								objUtil.UpdateMPCNameInLocalDBXML(objUtil.GetDeviceInfo(username).ServerRoot, portablePath, username, value.Trim().ToUpper());
								// Only when APPID is "1" and the user is on a dedup server is the
								// bucket's name also updated. The status is only logged.
								if (APPID == "1" && IDComponent.Utility.UtilDedup.Instance.IsDedupServerUser(username))
								{
									IDComponent.BackupRestore.BucketCreationError bErr_out = default(IDComponent.BackupRestore.BucketCreationError);
									IDComponent.BackupRestore.BucketManagement objBDManam = new IDComponent.BackupRestore.BucketManagement(profilename);
									var iRet = objBDManam.UpdateMPCName(username, value.Trim().ToUpper(), out bErr_out);

									RemoteLog.Write_Trace("RM NickUpdate-Status : " + iRet);
								}
							}
						}
						else if (INIType[replaceStr] == INIWriteType.Common)
						{
							if (replaceStr == "BANDWIDTHTHROT")
							{
								// This setting is stored under the BANDWIDTH key, not under its
								// map name.
								replaceStr = "BANDWIDTH";
							}
							objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, replaceStr, value);
						}
						else if (INIType[replaceStr] == INIWriteType.Server)
						{
							objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, replaceStr, value);
						}

						else if (INIType[replaceStr] == INIWriteType.AUTOPAUSE)
						{
							// The enum name AUTOPAUSE is used as the INI section name.
							objUtil.WriteUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, INIWriteType.AUTOPAUSE.ToString(), replaceStr, value);
						}
					}
				}
			}
			catch (Exception ex)
			{
				RemoteLog.Write_Trace("WritetoINI: " + ex.Message);
			}
		}
		/// <summary>
		/// Builds one item element with an attribute per map entry, in dictionary order, each
		/// holding the stored value. For example, it may return &lt;item  chk_cdp="1" cmb_cdp="..."
		/// .../&gt;. If an exception occurs, the partial string is returned without the closing
		/// /&gt;.
		/// </summary>
		public string ReadAllINIvalue(string username, string profilename)
		{
			string returnmsg = "<item ";
			IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(APPPATH, EXEPATH, profilename);
			try
			{
				foreach (var item in SettingsMap)
				{
					string itemname = string.Empty;
					string value = item.Value;
					if (value.ToLowerInvariant() == "FullExclude")
					{
						continue;
					}
					if (INIType[value] == INIWriteType.Common)
					{
						// Mirrors the write path: BANDWIDTHTHROT is read from the BANDWIDTH key.
						if (value == "BANDWIDTHTHROT")
						{
							value = "BANDWIDTH";
						}
						objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, value, ref itemname);
						if (value.ToLowerInvariant() == "singleprofile")
						{
							// The stored value is a list separated by <<. The reply is "1" only if
							// the current profile name appears in it, ignoring case. Otherwise it
							// is "0", including when the list is empty.
							var split = itemname.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries);
							itemname = "0";
							if (split.Length > 0)
							{
								foreach (string temp in split)
								{
									if (temp.ToLowerInvariant() == profilename.ToLowerInvariant())
									{
										itemname = "1";
										break;
									}
								}
							}
						}
					}
					else if (INIType[value] == INIWriteType.Server)
					{
						objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, value, ref itemname);
					}

					else if (INIType[value] == INIWriteType.AUTOPAUSE)
					{
						objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\", IBWINIDRIVEINI, INIWriteType.AUTOPAUSE.ToString(), value, ref itemname);
					}
					else if (INIType[value] == INIWriteType.File)
					{
						if (value.ToLowerInvariant() == "fullexclude")
						{
							// With no ExcludeOption.txt, the profile's default exclude folders are
							// reported. The & and ' characters are then escaped for the XML
							// attribute.
							if (!File.Exists(APPPATH + IBCOMMON + "\\ExcludeOption.txt"))
							{
								itemname = objUtil.GetDefaultExcludeFolders_RM(profilename);
							}
							else
								itemname = objUtil.ReadExcludeItems(false);
							itemname = itemname.Replace("&", "&amp;");
							itemname = itemname.Replace("'", "&apos;");
						}
						else if (value.ToLowerInvariant() == "partialexclude")
						{
							if (!File.Exists(APPPATH + IBCOMMON + "\\ExcludeWldFld.txt"))
							{
								// With no ExcludeWldFld.txt, the default partial exclude depends
								// on the application id. For ids other than 1 to 4, the value
								// stays empty.
								if (objUtil.ApplicationId == "1" || objUtil.ApplicationId == "2")
								{
									itemname = "BriveDorLocal\\1\\r";
								}
								else if (objUtil.ApplicationId == "3" || objUtil.ApplicationId == "4")
								{
									itemname = "ElmeRaLocal\\1\\r";
								}
							}
							else
								itemname = objUtil.ReadExcludeItems(true);
							itemname = itemname.Replace("&", "&amp;");
							itemname = itemname.Replace("'", "&apos;");
						}
						else if (value.ToLowerInvariant() == "mpcname")
						{
							// For APPID "4" with MIRROR set to "0", the name comes from the backup
							// location file. In every other case it is the stored computer name.
							if (APPID == "4")
							{
								string mirrorstatus = string.Empty;
								objUtil.ReadUserProfile(APPPATH + IBCOMMON + "\\" + username + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref mirrorstatus);
								if (mirrorstatus.Trim() == "0")
								{
									objUtil.Read_File(APPPATH + IBCOMMON + "\\" + username + "\\", BACKUP_LOCATION, ref itemname);
								}
								else
								{
									itemname = objUtil.GetCompName(username);
								}
							}
							else
							{
								itemname = objUtil.GetCompName(username);
							}
						}
					}
					// Adds one attribute whether or not a value was found, so a missing setting
					// appears as an empty attribute.
					returnmsg += string.Format(" {0}=\"{1}\"", item.Key, itemname);
				}
				returnmsg += "/>";
			}
			catch (Exception ex)
			{
				RemoteLog.Write_Trace("ReadAllINIvalue: " + ex.Message);
			}
			return returnmsg;
		}
	}
}
