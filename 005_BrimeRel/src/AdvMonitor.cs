/*
 * Runs three kinds of backup job: an Exchange database, Microsoft 365 mailboxes and a disk image.
 * Each job is driven by an argument string and file names from the caller. Each Start method does
 * its work, then reads a termination file under strLocalPath and writes a status file under the
 * IBCOMMON folder. That status is "3" when the termination file reads "3" and "1" otherwise, and
 * the method returns true only in that cancel case. An exception is traced and returns false
 * without writing any status. The constructor loads resource names into fields and builds the Util
 * helper that all three Start methods use for tracing, session logs, INI values and file I/O.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Text;
using IDComponent;
using IDComponent.AppResource;
using IDComponent.Connect;
using IDComponent.Utility;
using ExchDBBkp;
using office365lib;
using Microsoft.Win32.SafeHandles;

namespace BrimeRel
{
	internal partial class AdvMonitor
	{
		private string strLocalPath;
		/// <summary>
		/// Resource-supplied names, set once in the constructor; status and error files are found
		/// at strLocalPath + IBCOMMON + "\\".
		/// </summary>
		private string IBCOMMON = string.Empty;
		private string APPPATH = "";
		private string OPEN_FILE_STATUS_LAUNCH_FILE = string.Empty;
		private string ADMIN_ADV_FILE = string.Empty;
		private string ADMSTATUS = string.Empty;
		private string ADMIN_ADV_FILE_DISKIMG = string.Empty;
		private string ADMSTATUS_DISKIMG = string.Empty;
		private string IBID_DISKIMAGEBACKUPEXE = string.Empty;
		private string IBIDDISKIMAGEDATA = string.Empty;
		private string IBWININI = string.Empty;
		private string ELMERAIDRIVE = string.Empty;
		private string IBWINIDRIVEINI = string.Empty;
		private string strSessionFile = string.Empty;
		public Dictionary<string, DiskInfo> InternalDiskInfo = new Dictionary<string, DiskInfo>();
		private Util objUtil;

		/// <summary>
		/// SetLastError lets a caller read the Win32 error with Marshal.GetLastWin32Error after a
		/// failed call, and the SafeFileHandle result closes the device handle when it is disposed.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, SetLastError=true)]
		public static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr SecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		/// <summary>
		/// The buffers are raw IntPtr values, so the caller allocates and frees them and must pass
		/// sizes that match them.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		public static extern bool DeviceIoControl(SafeHandle hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, [Out] IntPtr lpOutBuffer, uint nOutBufferSize, ref uint lpBytesReturned, IntPtr lpOverlapped);

		/// <summary>
		/// Both paths must be set before any Start method runs, because Util is built from them
		/// here and the status and termination file paths are composed from strLocalPath.
		/// </summary>
		public AdvMonitor(string localPath, string sAppPath)
		{
			strLocalPath = localPath;
			APPPATH = sAppPath;
			IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
			OPEN_FILE_STATUS_LAUNCH_FILE = ResourceDictionary.Resources.GetResource("OpenFileLaunchStatus");
			ADMIN_ADV_FILE = ResourceDictionary.Resources.GetResource("admadv");
			ADMSTATUS = ResourceDictionary.Resources.GetResource("admstatus");
			ADMIN_ADV_FILE_DISKIMG = ResourceDictionary.Resources.GetResource("ADMIN_ADV_FILE_DISKIMG");
			ADMSTATUS_DISKIMG = ResourceDictionary.Resources.GetResource("ADMSTATUS_DISKIMG");
			IBID_DISKIMAGEBACKUPEXE = ResourceDictionary.Resources.GetResource("IBID_DISKIMAGEEXE");
			IBIDDISKIMAGEDATA = ResourceDictionary.Resources.GetResource("IBIDDISKIMAGEDATA");
			IBWININI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
			ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
			IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
			objUtil = new Util(strLocalPath, APPPATH);
		}

		//Exchange Backup
		public bool StartExchangeBackup(string exchBackupFile, string tempLocation, string termfile, string strAdmStatus)
		{
			bool IsCancel = false;
			string ans = string.Empty;

			try
			{
				objUtil.Write_Trace("StartExchangeBackup - Parameters: exchBackupFile: " + exchBackupFile + " tempLocation: " + tempLocation);

				Exch_db objdb = new Exch_db();

				if (objdb == null)
				{
					objUtil.Write_Trace("Error in AdvanceBackupInterface.StartExchangeBackup: Cannot initialize object.");
					return false;
				}

				objUtil.Write_Trace("Before calling objdb.ExchangeDatabaseBackup");
				objdb.ExchangeDatabaseBackup(exchBackupFile, tempLocation);

				objUtil.Write_Trace("After calling objdb.ExchangeDatabaseBackup");

				// The termination file is read only after ExchangeDatabaseBackup returns, so a
				// cancel request cannot stop the database backup; it only changes the status
				// written and the return value.
				objUtil.ReadUTF8file(strLocalPath, termfile, ref ans, -1);
				if (ans.Trim() == "3")
				{
					IsCancel = true;
				}

				System.Threading.Thread.Sleep(500);

				if (IsCancel == true)
				{
					objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", Encoding.Unicode);
				}
				else
				{
					objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", Encoding.Unicode);
				}

				return IsCancel;
			}
			catch (Exception ex)
			{
				objUtil.Write_Trace("Error in StartExchangeBackup: " + ex.Message.ToString());
			}

			return false;
		}

		//office365 Backup
		public bool StartOffice365Backup(string sCmdArgs, string termfile, string strAdmStatus, string sSessionFile)
		{
			try
			{
				string spath = string.Empty;
				string user = string.Empty;
				string pswd = string.Empty;
				string ma = string.Empty;
				string ans = string.Empty;
				bool IsCancel = false;
				string tenantID = string.Empty;
				ulong dFreeSpace = 0;
				bool bFullBackup = false;
				int elmeRaCount = 0;

				office365bkp objOffice = new office365bkp();

				// sCmdArgs holds two groups joined by "||". The first is split on '\b' with empty
				// entries kept so positions stay fixed: 1 user, 2 tenant-prefixed value, 3 backup
				// root, 4 select-all flag. The second group is the mailbox list. With fewer than
				// two groups or five fields, indexing throws and the outer catch returns false
				// with no status file.
				string[] cmdargs = sCmdArgs.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
				string[] arrArgs1 = cmdargs[0].Split(new char[] { '\b' }, StringSplitOptions.None);
				List<string> lstArgs2 = cmdargs[1].Split(new char[] { '\b' }, StringSplitOptions.RemoveEmptyEntries).ToList();

				user = arrArgs1[1].ToString();
				pswd = arrArgs1[2].ToString();
				spath = arrArgs1[3].ToString();
				string sSelectAll = arrArgs1[4].ToString();

				if (objOffice == null)
				{
					objUtil.Write_Trace("Error in AdvMonitor.StartOffice365Backup: Cannot initialize object.");
					return false;
				}

				string sSessionFileNameTimeStamp = string.Empty;
				// An empty session file name gets a new time-stamped one; the chosen name is kept
				// in strSessionFile and receives every log line of this run.
				if (string.IsNullOrEmpty(sSessionFile))
				{
					Util.CreateTimeStampFile(ref sSessionFileNameTimeStamp);
				}
				else
				{
					sSessionFileNameTimeStamp = sSessionFile;
				}
				strSessionFile = sSessionFileNameTimeStamp;
				objUtil.Write_Log(sSessionFileNameTimeStamp, "[HEADER:]", 0);

				// The third field must start with "tenant="; the rest is the tenant ID, used in
				// the token URL and passed to DobackupEWS. Without the prefix the run logs an
				// error and returns false before any status file is written.
				if (pswd.StartsWith("tenant="))
				{
					pswd = pswd.Replace("tenant=", string.Empty);
				}
				else
				{
					objUtil.Write_Log(sSessionFileNameTimeStamp, "Unable to continue Microsoft 365 Backup. Login to Microsoft 365 from ElmeRa application and schedule again.", 2);
					return false;
				}

				tenantID = pswd;

				try
				{
					// A false result ends the run, but an exception from the check is only traced
					// and the backup goes on.
					if (!objUtil.CheckIdentityClientDLLExist())
					{
						objUtil.Write_Trace("AdvMonitor.StartOffice365Backup: Error in CheckIdentityClientDLLExist()");
						return false;
					}
				}
				catch(Exception ex)
				{
					objUtil.Write_Trace("Error in AdvMonitor.StartOffice365Backup Check for IdentityClient: "+ex.ToString());
				}

				// Select All Mail Boxes
				if (sSelectAll.Trim().ToLower().Equals(Constants.SELECTALLTRUE))
				{
					objUtil.Write_Trace("Office365Backup: Select all check box is checked. Getting mailbox list and do the backup of all mail boxes.");

					List<string> ret;
					ret = new List<string>();

					string officecredpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\officecred2.txt";
					string strErrorMessage = string.Empty;
					
					string accessTokenFromServer = string.Empty;
					try
					{
						HttpConnect http = new HttpConnect(objUtil.APPDATA_PATH, objUtil.EXEPATH);
						string sPostData = "grant_type=client_credentials&client_id=" + Constants.office365AppID + "&client_secret=" + Constants.office365ClientSecret + "&scope=https://outlook.office.com/.default";
						bool bValue = http.HttpPost("login.microsoftonline.com", "/" + tenantID + "/oauth2/v2.0/token?", sPostData, false, "https://", "POST", ref accessTokenFromServer, "application/x-www-form-urlencoded", true);

						if (!bValue)
						{
							objUtil.Write_Trace("");
						}

						pswd = Util.GetJsonAttribValue("access_token", accessTokenFromServer);
					}
					catch (Exception ex)
					{
						objUtil.Write_Trace("StartOffice365Backup:selectAll exception in token generation:" + ex.Message.ToString());
						pswd = string.Empty;
					}

					if (string.IsNullOrEmpty(pswd))
					{
						objUtil.Write_Trace("StartOffice365Backup:selectAll token generation failed");
					}

					ret = objOffice.ListMailboxSMTP(user, user, pswd, ref strErrorMessage, officecredpath);

					// Only a non-empty listing replaces the mailboxes from the arguments and is
					// saved to ALLMAILBOXFILE after the old copy is deleted; an empty one leaves
					// the argument list in use.
					if (ret.Count > 0)
					{
						lstArgs2.Clear();
                        lstArgs2 = ret;

                        Util.DeleteFileEx(strLocalPath + IBCOMMON + "\\" + Constants.ALLMAILBOXFILE);
                        System.IO.File.WriteAllLines(strLocalPath + IBCOMMON + "\\" + Constants.ALLMAILBOXFILE, ret);
                    }
					else
					{
						objUtil.Write_Trace("Office365Backup: Select all checked and cannot get mail box list. Error: " + strErrorMessage);
					}
				}

				foreach (string strMailbox in lstArgs2)
				{
					string mailbox = string.Empty;
					string fileName = string.Empty;
					string userName = string.Empty;

					// The split is at the first '@': an entry name@domain is stored at
					// spath\domain\name\name.ofl. An entry without '@' uses itself at both folder
					// levels, so x becomes spath\x\x\x.ofl.
					if (strMailbox.Contains("@"))
					{
						mailbox = strMailbox.Substring(0, strMailbox.IndexOf("@"));
						userName = strMailbox.Substring(strMailbox.IndexOf('@') + 1);
						fileName = mailbox + ".ofl";
					}
					else
					{
						mailbox = strMailbox;
						fileName = mailbox + ".ofl";
						userName = strMailbox;
					}

					try
					{
						string sBackupCount = string.Empty;
						objUtil.ReadUserProfile(spath + "\\" + userName + "\\" + mailbox + "\\", "backup.ini",
												"Backup", "Count", ref sBackupCount);

						// A new set is forced when Count is missing or outside 1 to 14, when
						// Success is not "true", or when the .ofl file is absent. Example: Count
						// 14, Success "true" and the file present keep the set, while Count 15
						// forces a new one. A non-numeric Count throws in Convert.ToInt32, and the
						// empty catch skips the remaining checks.
						if (string.IsNullOrEmpty(sBackupCount))//initially file will be empty
						{
							bFullBackup = true;//start a new backup set
						}
						else
						{
							bFullBackup = false;
							elmeRaCount = Convert.ToInt32(sBackupCount);

							if (elmeRaCount <= 0 || elmeRaCount >= 15)
							{
								bFullBackup = true;//start a new backup set
							}
						}

						string sBackupSuccessFlag = string.Empty;
						objUtil.ReadUserProfile(spath + "\\" + userName + "\\" + mailbox + "\\", "backup.ini", 
												"Backup", "Success", ref sBackupSuccessFlag);

						if (string.Compare(sBackupSuccessFlag.Trim(), "true", true) != 0)
						{
							bFullBackup = true;//start a new backup set
						}

						if (!File.Exists(spath + "\\" + userName + "\\" + mailbox + "\\" + fileName))
						{
							bFullBackup = true;//start a new backup set
						}

						// In this method the full-set decision only deletes the mailbox's
						// backup-set folder; bFullBackup is not passed to DobackupEWS.
						if (bFullBackup)
						{
							Util.DeleteBackupsetfolder(spath + "\\" + userName + "\\" + mailbox + "\\");
						}
					}
					catch
					{
						//No need to handle. continue the backup
					}
					
					// A creation failure or a directory still missing after this block ends the
					// loop with break. Later mailboxes are skipped, and the run still writes
					// status "1" unless it was cancelled.
					if (!Directory.Exists(spath + "\\" + userName + "\\" + mailbox + "\\"))
					{
						try
						{
							Directory.CreateDirectory(spath + "\\" + userName + "\\" + mailbox + "\\");
						}
						catch(Exception ex)
						{
							objUtil.WriteUserProfile(spath + "\\" + userName + "\\" + mailbox + "\\", "backup.ini", "Backup", "Success", "false");

							objUtil.Write_Trace("Error in Microsoft 365 backup - CreateDirectory: " + spath + "\\" + userName + "\\" + mailbox + "\\ Reason: "+ex.Message.ToString());
							objUtil.Write_Log(sSessionFileNameTimeStamp, "Unable to create the directory: " + spath + "\\" + userName + "\\" + mailbox + "\\ Reason: " + ex.Message.ToString(), 2);

							break;
						}
					}

					if (!Directory.Exists(spath + "\\" + userName + "\\" + mailbox + "\\"))
					{
						objUtil.Write_Trace("Unable to create the directory - " + spath + "\\" + userName + "\\" + mailbox + "\\ Hence skip the backup.");
						objUtil.WriteUserProfile(spath + "\\" + userName + "\\" + mailbox + "\\", "backup.ini", "Backup", "Success", "false");
						
						break;
					}

					dFreeSpace = Util.GetDriveFreeSpace(spath);
					objUtil.Write_Trace("Microsoft 365 Backup. Free Space: " + dFreeSpace + " Path: " + spath);

					// 262144000 bytes is 250 MiB. At or below it this mailbox is marked failed,
					// and break stops the backup of every remaining mailbox.
					if (dFreeSpace <= 262144000)//as local temp path is default 200mb restricted to save 250mb for local temp path
					{
						objUtil.WriteUserProfile(spath + "\\" + userName + "\\" + mailbox + "\\", "backup.ini", "Backup", "Success", "false");
						objUtil.Write_Trace("Microsoft 365 Backup: There is no enough space in the drive " + spath + " Free Space: " + dFreeSpace);
						break;
					}

					objUtil.Write_Log(sSessionFileNameTimeStamp, "Started Microsoft 365 backup of Mailbox: '" + strMailbox + "' to '" + spath + "\\" + userName + "\\" + mailbox + "\\" + fileName + "' ", 6);
					objUtil.Write_Trace("Started Microsoft 365 backup of Mailbox: '" + strMailbox + "' to '" + spath + "\\" + userName + "\\" + mailbox + "\\" + fileName + "' ");
					objUtil.Write_Trace("Parameters - Username: " + user + " Password: ***** MailBox: " + strMailbox + " Filename: " + spath + "\\" + userName + "\\" + mailbox + "\\" + fileName);

					// Success is cleared before the backup, so a run that stops part way leaves a
					// value other than "true" and the next run starts a new set.
					objUtil.WriteUserProfile(spath + "\\" + userName + "\\" + mailbox + "\\", "backup.ini", "Backup", "Success", string.Empty);
					
					ma = tenantID;
					bool bValueReturn = objOffice.DobackupEWS(user, ma, strMailbox, spath + "\\" + userName + "\\" + mailbox + "\\" + fileName);

					System.Threading.Thread.Sleep(500);

					// Success needs both a true return and the .ofl file present on disk.
					if (bValueReturn && File.Exists(spath + "\\" + userName + "\\" + mailbox + "\\" + fileName))
					{
						objUtil.Write_Trace("Completed Microsoft 365 backup of Mailbox: " + strMailbox + " File Name: " + spath + "\\" + userName + "\\" + mailbox + "\\" + fileName);
						objUtil.Write_Log(sSessionFileNameTimeStamp, "Completed Microsoft 365 backup of Mailbox: " + strMailbox + " File Name: " + spath + "\\" + userName + "\\" + mailbox + "\\" + fileName + "\n", 1);
						objUtil.WriteUserProfile(spath + "\\" + userName + "\\" + mailbox + "\\", "backup.ini", "Backup", "Success", "true");
					}
					else
					{
						string strErrorMessage = string.Empty;
						// The failure reason comes from office365Error.txt under IBCOMMON. Text
						// containing (401), (403) or (404) is replaced by a fixed message, and any
						// other text is appended as it is.
						if (File.Exists(strLocalPath + IBCOMMON + "\\office365Error.txt"))
						{
							strErrorMessage = File.ReadAllText(strLocalPath + IBCOMMON + "\\office365Error.txt");
						}

						if (!string.IsNullOrEmpty(strErrorMessage))
						{
							if (strErrorMessage.Contains("(401)"))
							{
								strErrorMessage = "\nReason: The remote server returned an error: (401) Unauthorized.";
							}
							else if (strErrorMessage.Contains("(403)"))
							{
								strErrorMessage = "\nReason: The remote server returned an error: (403) Forbidden.";
							}
							else if (strErrorMessage.Contains("(404)"))
							{
								strErrorMessage = "\nReason: The remote server returned an error: (404) Not Found.";
							}
							else
							{
								strErrorMessage = "\nReason: " + strErrorMessage;
							}
						}

						objUtil.Write_Trace("Microsoft 365 Backup failed for - Mailbox: " + strMailbox + " File Name: " + spath + "\\" + userName + "\\" + mailbox + "\\" + fileName);
						objUtil.Write_Log(sSessionFileNameTimeStamp, "Microsoft 365 Backup failed for - Mailbox: " + strMailbox + " sBackupPath: " + spath + " " + strErrorMessage + "\n", 2);
						objUtil.WriteUserProfile(spath + "\\" + userName + "\\" + mailbox + "\\", "backup.ini", "Backup", "Success", "false");
					}

					// Cancellation is checked only after each mailbox, so the current mailbox's
					// backup is not interrupted; a "3" stops the loop before the next one.
					objUtil.ReadUTF8file(strLocalPath, termfile, ref ans, -1);
					if (ans.Trim() == "3")
					{
						IsCancel = true;
						break;
					}
				}

				System.Threading.Thread.Sleep(500);

				if (IsCancel)
				{
					objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", Encoding.Unicode);
				}
				else
				{
					objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", Encoding.Unicode);
				}

				return IsCancel;
			}
			catch (Exception ex)
			{
				objUtil.Write_Trace("Error in StartOffice365Backup: " + ex.Message.ToString());
			}
			return false;
		}

		//DiskImageBackup
		public bool StartDiskImageBackup(string sCmdArgs, string termfile, string strAdmStatus, string sSessionFile)
		{
			try
			{
				string spath = string.Empty, dDiskId = string.Empty, sDriveLetter = string.Empty, ans = string.Empty;
				bool IsCancel = false;
				// sCmdArgs is split on '\b' with empty entries dropped, giving destination path,
				// source drive letter and disk ID. A missing field throws, and the run returns
				// false with no status file.
				string[] cmdargs = sCmdArgs.Split(new char[] { '\b' }, StringSplitOptions.RemoveEmptyEntries);

				spath = cmdargs[0].ToString();
				sDriveLetter = cmdargs[1].ToString();
				dDiskId = cmdargs[2].ToString();

				objUtil.Write_Trace("AdvanceBackupInterfaces.StartDiskImageBackup. strSourceDiveLetter: " + sDriveLetter + " strSourceDiveLetter" + sDriveLetter + " strDiskId" + dDiskId);

				var strUser = "";
				// The user name comes from the drive INI under APPDATA_PATH, not under
				// strLocalPath as the status files are.
				objUtil.ReadUserProfile(objUtil.APPDATA_PATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref strUser);

				// A failed image backup is only written to the session log; the run still writes
				// status "1" unless a cancel is found.
				if (!DoDiskImageBackup(strUser, spath, sDriveLetter, dDiskId, true, sSessionFile))
				{
					objUtil.Write_Log(sSessionFile, "Disk Image Backup of " + sDriveLetter + " drive to " + spath + " failed.", 2);
				}

				System.Threading.Thread.Sleep(100);

				// As in the other jobs, cancellation is read only after the image backup has
				// returned.
				objUtil.ReadUTF8file(strLocalPath, termfile, ref ans, -1);

				if (ans.Trim() == "3")
				{
					IsCancel = true;
				}

				System.Threading.Thread.Sleep(100);

				if (IsCancel == true)
				{
					objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "3", Encoding.Unicode);
				}
				else
				{
					objUtil.WriteFile(strLocalPath + IBCOMMON + "\\", strAdmStatus, "1", Encoding.Unicode);
				}

				return IsCancel;
			}
			catch (Exception ex)
			{
				objUtil.Write_Trace("Error in StartDiskImageBackup: " + ex.Message.ToString());
			}
			return false;
		}
	}
}
