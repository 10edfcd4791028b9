/*
 * Sets up the tray preferences form when it loads, and turns backup progress reports into updates
 * of the progress window and tray balloon. Preferences_Load reads per-user profile values, adjusts
 * menus and labels, and opens a tab. It loads menu images, starts the notify thread and window
 * hook once, then calls LoadIniDetails, which caches profile and schedule values through
 * AddToIniParams and signals the service over TCP. fWindowProc passes each WM_COPYDATA message to
 * pReceiveMsg, which can instead read SchProgress.txt when bCallfromThread is true. The helpers
 * read single profile keys or scan the schedule file, sharing IniParams, bEmptySch,
 * strBalloonTipText and dtPrvStatus with the form.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Resources;
using System.Globalization;
using System.Runtime.InteropServices;

using IDComponent;
using IDComponent.Utility;
using IDComponent.TCP;
using IDComponent.AppResource;
using IDComponent.Localization;

using UserControls;
using UserControls.Utility;
using System.Linq;
using Utility = UserControls.Utility;

namespace BackupTray
{
    public partial class Preferences : System.Windows.Forms.Form
    {
        #region User Defined Functions

        /// <summary>  
        /// On Preference Form Load 
        /// </summary>  
        /// <param name="sender">Indicates the System.Object</param>
        /// <param name="e">Indicates the System.EventArgs</param>      
        private void Preferences_Load(object sender, System.EventArgs e)
        {
            // Any exception here is only traced. A failure midway leaves the later steps (tab
            // choice, images, hook, LoadIniDetails, language list) not run, while the form itself
            // still loads.
            try
            {
                // bLoad decides whether a tab is opened further down. It becomes false only for
                // the launch options matched below.
                bool bLoad = true;

                // The option is trimmed and lower-cased. "min", "mini" and "mininstall" must match
                // exactly, while "senderr" may appear anywhere in any case, so an option such as
                // "/SendErr" also hides the form and skips the tab choice.
                if (m_Options.Trim().ToLowerInvariant() == "min" || m_Options.Trim().ToLowerInvariant() == "mini" || m_Options.Trim().ToLowerInvariant() == "mininstall" || m_Options.Trim().IndexOf("senderr", StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    bLoad = false;
                    this.Hide();
                }

                //Initial check for application path write permission
                if (!objUtil.CheckUserWritePermission("tray"))
                {
                    ApplicationClose();
                }

                //Initializing the variable

                lbl_Version_Pref.Text = "v" + Util.GetAppVersion() + "  " + IDComponent.Utility.Util.GetReleaseDate();
                string strStatusTitle = ResourceDictionary.Resources.GetResource("Title");

                AlignControlsByApplication();
                // The start item formats strPortable into the MSG_START template. The quit text is
                // built by plain concatenation around strPortable, so any placeholder in MSG_QUIT
                // or MSG_TRAY would show literally.
                mnuLaunchBriveDor.Text = string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_START"), strPortable);
                mnuQuit.Text = Utility.LocalizationUtility.GetLocalizedMessage("MSG_QUIT") + strPortable + Utility.LocalizationUtility.GetLocalizedMessage("MSG_TRAY");
                mnuCheckForUpdate.ToolTipText = Utility.LocalizationUtility.GetLocalizedMessage("MSG_UPGRADE_LATEST") + strPortable;

                AlignCommonControls();

                AlignUpdateControls();

                txtProxyPassword.UseSystemPasswordChar = true;
                m_BriveDorLogo = Properties.Resources.ide_pref_logo;

                //Get user details and update the notifications
                sUserName = string.Empty;
                // The user name comes from the shared ini directly under IBCOMMON. Its trimmed
                // value names the per-user folder from which the server ini is read below.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sUserName);
                objUtil.SetRestLdbIniUploadListing("NotifyUsers", sUserName, false);

                lblAppUsername.Text = sUserName.Trim();
                // pReceiveMsg later replaces this name whenever a progress report carries a user
                // name of its own.
                frmProgress.UserName = sUserName;
                ShowNotificMsg();
                string MACC = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref MACC);

                // This comparison is exact and case-sensitive, unlike the lower-cased check of the
                // same key below. A stored "ibwin" therefore leaves bIsRSyncUser false but still
                // hides the upgrade controls.
                if (MACC == "IBWIN")
                {
                    bIsRSyncUser = true;
                }
                else
                {
                    bIsRSyncUser = false;
                }

                string accType = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref accType);

                // Sub-accounts and IBWIN accounts lose the upgrade button, the quota-upgrade and
                // referral items and toolStripMenuItem5. Other accounts get a visible upgrade
                // button and an enabled quota-upgrade item.
                if (CheckforSubAccount(sUserName.Trim()) || (accType.Trim().ToLowerInvariant() == "ibwin"))
                {
                    btnUpgrade.Visible = false;
                    lblChangePswd.Left = btnUpgrade.Right - lblChangePswd.Width;
                    mnuQuotaUpgrade.Visible = false;
                    mnuReferral.Visible = false;
                    toolStripMenuItem5.Visible = false;
                }
                else
                {
                    lblChangePswd.Left = btnUpgrade.Left - lblChangePswd.Width - 10;
                    btnUpgrade.Visible = true;
                    mnuQuotaUpgrade.Visible = true;
                    mnuQuotaUpgrade.Enabled = true;
                }

                // This runs after either branch, so the password-change label always ends with its
                // right edge at the upgrade button's right edge, whether or not the button is
                // visible.
                lblChangePswd.Left = btnUpgrade.Right - lblChangePswd.Width;

                // The referral item is hidden for every account type, whatever the branch above
                // set. MultiPC is then written as "1" to the shared ini on each load.
                mnuReferral.Visible = false;
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MultiPC", "1");

                wifiDetails = objUtil.GetWifiDetails();

                //Open the tab matching the login status
                if (bLoad)
                {
                    // Only a stored value of exactly "1" opens Settings. An empty, missing or any
                    // other value opens the sign-in tab.
                    string strLoggedin = "";
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Loggedin", ref strLoggedin);
                    if (strLoggedin == "1")
                    {
                        OpenSelectedTab(Tabs.Settings);
                    }
                    else
                    {
                        OpenSelectedTab(Tabs.SignIn);
                    }
                }

                // Menu images are set on every load, unlike the one-time thread and hook start
                // below.
                LoadTrayImages();

                {
                    // bLoadCalled limits the notify thread and the window hook to a single start,
                    // even if Load runs again.
                    if (!bLoadCalled)
                    {
                        bLoadCalled = true;

                        if (IDRIVEAPPLICATION == 1 || IDRIVEAPPLICATION == 4)
                        {
                            Thread tThreadNotify = new Thread(new ThreadStart(this.ThreadNotifyMethod));
                            // Giving the thread the user's chosen language as its UI culture makes
                            // resource lookups on that thread use that language. An unknown
                            // culture name makes the CultureInfo constructor throw, which the
                            // outer catch traces, and then the hook is not installed.
                            tThreadNotify.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
                            tThreadNotify.Start();
                            Thread.Sleep(10);
                        }
                        else
                        {
                            notifyIconTray.Text = strPortable;
                        }

                        // Keeping the delegate in a field keeps it reachable by the garbage
                        // collector while native code may still call it. fWindowProc then sees
                        // window messages and forwards them to lpPrevWndProc.
                        newWndProc = new Win32WndProc(this.fWindowProc);
                        this.pHook();
                    }
                }

                // This must come after sUserName is read, because LoadIniDetails builds the
                // per-user QUOTALIMIT path and the TCP messages from it.
                LoadIniDetails();
                //If DefaultApplication is BriveDor Online do not show these menu items.
                if (IDRIVEAPPLICATION == 2 || IDRIVEAPPLICATION == 3)
                {
                    notifyIconTray.Text = strPortable;
                    lblChangePswd.Visible = false;
                    mnuBriveDorWebsite.Visible = false;
                    mnuCDP.Visible = false;
                }

                BindLanguages();
                // A remote launch still runs the full setup, including the hook and the TCP
                // messages, before ApplicationClose is called.
                if (LaunchedFromRemote)
                {
                    objUtil.Write_Trace("Closing preference in   preference load");
                    ApplicationClose();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in preference load : " + ex.Message);
            }
        }

        /// <summary>
        /// Copies profile and schedule values into IniParams through AddToIniParams, so checks such
        /// as CheckforSchduleBackupStatus can use them without reading the files again. It also
        /// sets bNoSchEvent and bEmptySch. NotifyUsers and QUOTALIMIT are added even when empty,
        /// while the status, scheduler and pause values are added only when non-empty.
        /// </summary>
        private void LoadIniDetails()
        {
            try
            {
                string lstrNotifyUsers = "";
                string strQuotaLimit = "";
                string strResult = "";
                string strPauseStatus = "";
                string sDisScheduler = "";

                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "NotifyUsers", ref lstrNotifyUsers);
                AddToIniParams("NotifyUsers", lstrNotifyUsers);

                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", ref strQuotaLimit);
                AddToIniParams("QUOTALIMIT", strQuotaLimit);

                // Both notification checks are skipped when COMMONPATH is empty.
                if (COMMONPATH != "")
                {
                    //Check for the Dekstop backup notification in COMMON\Username\Notify\settings_Direct_Access_USERNAME_Windows which confirms that desktop exists
                    ShowDesktopNotification();
                    ShowBackupNotification();
                }

                // The "status" tag of the schedule data file seeds SCHJOBSTARTED. pReceiveMsg
                // later overwrites it with "1" or "0" as reports arrive.
                strResult = objUtil.CustomXMLReadTagValue(LOCALPATH + "\\" + IBCOMMON + "\\", SCHDATAFILE, "status");

                if (!string.IsNullOrEmpty(strResult))
                {
                    AddToIniParams("SCHJOBSTARTED", strResult);
                }

                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DisableAllSchdulers", ref sDisScheduler);

                if (!string.IsNullOrEmpty(sDisScheduler))
                {
                    AddToIniParams("DisableAllSchdulers", sDisScheduler);
                    // A value of "1" sets bNoSchEvent and any other non-empty value clears it. An
                    // empty value leaves the flag as it was.
                    if (sDisScheduler == "1") { bNoSchEvent = true; } else { bNoSchEvent = false; }
                }

                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", ref strPauseStatus);

                if (!string.IsNullOrEmpty(strPauseStatus))
                {
                    // The value is cached under the key "PauseStatus", not under the profile key
                    // name PAUSEBACKUP_SCH.
                    AddToIniParams("PauseStatus", strPauseStatus);
                }

                //Signal COMSevice for update
                if (!string.IsNullOrEmpty(sUserName))
                {
                    // Both commands carry only the user name. Nothing is sent when no name was
                    // read.
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.UPDATE_NOTIFICATION, sUserName));
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.LOGIN_DETAILS, sUserName));
                }

                if (File.Exists(LOCALPATH + IBCOMMON + "\\" + SCHDATAFILE))
                {
                    string sData = "";
                    objUtil.Read_File(LOCALPATH + IBCOMMON + "\\", SCHDATAFILE, ref sData);

                    if (sData.Trim() != "")
                    {
                        // Lines are split on LF only, so any CR stays at the end of each line and
                        // goes into LoadToSchedulerStruct.
                        string[] sLine = sData.Split(new char[] { Convert.ToChar(0x0A) });
                        if (sLine.Length != 0)
                        {
                            for (int i = 0; i < sLine.Length; i++)
                            {
                                // Empty lines leave ScheduleEmpty and bEmptySch untouched. The
                                // Trim check above already guarantees that at least one line has
                                // content.
                                if (sLine[i] != "")
                                {
                                    IDComponent.Utility.GlobalType.Scheduledval objScheduledval = new IDComponent.Utility.GlobalType.Scheduledval();

                                    objUtil.LoadToSchedulerStruct(sLine[i], ref objScheduledval);

                                    // As in CheckforEmptySchJob, the first valid job ends the
                                    // search. This check does not compare the user name.
                                    if (!string.IsNullOrEmpty(objScheduledval.BackupsetName) && !string.IsNullOrEmpty(objScheduledval.username) && !string.IsNullOrEmpty(objScheduledval.ScheduledForDay))
                                    {
                                        // For lines [invalid, valid, invalid], the first writes
                                        // "1", the second writes "0" and stops the loop, and the
                                        // third is never read. A file of only invalid lines ends
                                        // with "1".
                                        AddToIniParams("ScheduleEmpty", "0");
                                        bEmptySch = false;
                                        break;
                                    }
                                    else
                                    {
                                        AddToIniParams("ScheduleEmpty", "1");
                                        bEmptySch = true;
                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        // A file with only whitespace and a missing file are both recorded as an
                        // empty schedule.
                        AddToIniParams("ScheduleEmpty", "1");
                        bEmptySch = true;
                    }
                }
                else
                {
                    AddToIniParams("ScheduleEmpty", "1");
                    bEmptySch = true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LoadIniDetails: " + ex.Message);
            }
        }

        /// <summary>  
        /// Loads the tray profile images
        /// </summary>      
        private void LoadTrayImages()
        {
            // Each image name is looked up in ResourceDictionary and then in resourceManager. A
            // missing resource gives null, which the cast passes through, so the item has no
            // image. A resource that is not a Bitmap throws InvalidCastException, which is traced,
            // and every item after it in this list keeps its old image.
            try
            {
                mnuQuotaUpgrade.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_UPGRADE"));
                mnuReferral.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REFER"));

                mnuLaunchBriveDor.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_STARTAPP"));
                mnuBriveDorWebsite.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_WEB"));
                mnuCheckForUpdate.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_VER"));
                mnuSettings.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_PREF"));
                mnuProxySettings.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_PROXYSETTINGS"));
                mnuStatus.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_STATUS"));
                mnuScheduler.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_SCH"));
                mnuCDP.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_CDP_NOR"));
                mnuWebManagement.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_REMOTEMNG_NOR"));
                mnuViewLogs_TrayCMItem.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_LOGS"));
                mnuSendErrReport.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_ERRORRPT"));
                mnuHelp.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_HELP"));
                mnuQuit.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_QUIT"));
                mnuManageAllSchJob.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_MNGSCH"));
                mnuPauseBackup.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_PAUSE"));
                mnuStopSchBackup.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_STOP"));
                mnuDisableBackupSch.Image = (Bitmap)resourceManager.GetObject(ResourceDictionary.Resources.GetResource("IMG_TRAYMNU_DISABLE"));

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LoadTrayImages: " + ex.Message);
            }
        }

        /// <summary>  
        /// Receives messages from sources other than itself.
        /// </summary>  
        /// <param name="lparam">Indicates the received data</param>
        /// <param name="bCallfromThread">Indicates whether message received from within application</param>
        private void pReceiveMsg(IntPtr lparam, bool bCallfromThread)
        {
            // strData and dt_struct are form fields, reset on every call. In the thread path
            // dt_struct stays this fresh struct, so its dwData is 0 there.
            strData = "";
            Parser objParser = new Parser();
            dt_struct = new COPYDATASTRUCT();
            AttributeDetails attr = new AttributeDetails();
            // strOperationType is set only in the message path. In the thread path it stays empty,
            // so balloon text built there starts directly with MSG_STAT.
            string strOperationType = string.Empty;

            try
            {
                System.Threading.Thread.Sleep(1);


                // When bCallfromThread is false, lparam points at the COPYDATASTRUCT of a
                // WM_COPYDATA message. Under Win32 rules the sender's lpData buffer is valid only
                // while the message is being handled, so the text is copied out straight away with
                // PtrToStringUni, which reads UTF-16 up to the first null.
                if (!bCallfromThread)
                {
                    //Message from other sources (including other application instances)
                    dt_struct = (COPYDATASTRUCT)Marshal.PtrToStructure(lparam, typeof(COPYDATASTRUCT));

                    //1 - Backup operation, 2 - Restore operation, 5 - Local Backup operation
                    if ((int)dt_struct.dwData == 1 || (int)dt_struct.dwData == 2 || (int)dt_struct.dwData == 5)
                    {
                        // The code picks the progress-window title. For example, a dwData of 5
                        // gives "Local Backup".
                        if ((int)dt_struct.dwData == 1)
                        {
                            strOperationType = "Backup";
                        }
                        else if ((int)dt_struct.dwData == 2)
                        {
                            strOperationType = "Restore";
                        }
                        else if ((int)dt_struct.dwData == 5)
                        {
                            strOperationType = "Local Backup";
                        }
                        frmProgress.SetTitle(strOperationType);
                        strData = Marshal.PtrToStringUni(dt_struct.lpData);
                        {
                            // The stop check matches "?stop" anywhere after lower-casing, so
                            // "...?STOP" also counts. It clears the balloon and tooltip, writes
                            // SCHJOBSTARTED "0", zeroes and hides the progress window, and returns
                            // before any XML parsing.
                            if (strData.ToLowerInvariant().IndexOf("?stop") >= 0)
                            {
                                bBallonVisible = false;
                                notifyIconTray.Text = "";
                                strBalloonTipText = "";
                                notifyIconTray.BalloonTipText = "";

                                AddToIniParams("SCHJOBSTARTED", "0");
                                frmProgress.SetProgressBarValue(0);
                                frmProgress.Hide();
                                attr.fBkupstart = "";
                                return;
                            }
                            else
                            {
                                // Every other report marks the job as started in IniParams, and
                                // this happens before the text is parsed.
                                AddToIniParams("SCHJOBSTARTED", "1");
                            }

                            objParser.XMLParser(strData, ref attr);

                            if (!string.IsNullOrEmpty(attr.fUserName))
                            {
                                frmProgress.UserName = attr.fUserName;
                            }
                            // The branches are checked in order. fBkupstart "0" with a name
                            // updates the bar. Otherwise a description updates only the label.
                            // Otherwise fBkupstart "1" shows the name and hides the window.
                            // Anything else clears the label. For example, "0", name "a.txt" and
                            // percentage "40" give "Backup" + MSG_STAT + "40%" + MSG_COMPL +
                            // MSG_CLICK_DETAILS.
                            if (attr.fBkupstart == "0" && attr.fName != null && attr.fName != "")
                            {
                                // With a percentage of "0", or none at all, the balloon shows only
                                // the click-for-details text.
                                if (!string.IsNullOrEmpty(attr.fTotpercentage) && attr.fTotpercentage != "0")
                                {
                                    strBalloonTipText = strOperationType + Utility.LocalizationUtility.GetLocalizedMessage("MSG_STAT") + attr.fTotpercentage + "%" + Utility.LocalizationUtility.GetLocalizedMessage("MSG_COMPL") + Utility.LocalizationUtility.GetLocalizedMessage("MSG_CLICK_DETAILS");
                                }
                                else
                                {
                                    strBalloonTipText = Utility.LocalizationUtility.GetLocalizedMessage("MSG_CLICK_DETAILS");
                                }
                                frmProgress.SetResetBkpProgressctl(true);
                                frmProgress.UpdateProgressBar(attr, (int)dt_struct.dwData);
                            }
                            else if (!string.IsNullOrEmpty(attr.fDesc))
                            {
                                // A description wins over fBkupstart "1". A started report that
                                // also has fDesc shows the description and keeps the progress
                                // window visible.
                                frmProgress.SetLablebox(attr.fDesc);
                                frmProgress.SetResetBkpProgressctl(false);
                            }
                            else if (attr.fBkupstart == "1")
                            {
                                frmProgress.SetLablebox(attr.fName);
                                frmProgress.SetResetBkpProgressctl(false);
                                strBalloonTipText = attr.fName;
                                frmProgress.Hide();
                            }
                            else
                            {
                                frmProgress.SetLablebox("");
                                frmProgress.SetResetBkpProgressctl(false);
                                strBalloonTipText = "";
                            }
                        }
                    }
                    else if ((int)dt_struct.dwData == 15)
                    {
                        // Code 15 passes its text to SetBWValue, and empty text is ignored. Codes
                        // other than 1, 2, 5 and 15 are dropped without any action.
                        strData = Marshal.PtrToStringUni(dt_struct.lpData);
                        if (strData != "")
                        {
                            frmProgress.SetBWValue(strData);
                        }
                    }
                }
                else if (bCallfromThread)
                {
                    // The thread path reads SchProgress.txt through a new Util rather than
                    // objUtil. Unlike the message path it never writes SCHJOBSTARTED, and a blank
                    // file changes nothing.
                    Util ObjUtil = new Util(LOCALPATH, FILEPATHNAME);
                    ObjUtil.ReadUTF8file(LOCALPATH + IBCOMMON + "\\", "SchProgress.txt", ref strData, -1);

                    if (strData.Trim() != "")
                    {
                        if (strData.ToLowerInvariant().IndexOf("?stop") >= 0)
                        {
                            bBallonVisible = false;
                            notifyIconTray.Text = "";
                            strBalloonTipText = "";
                            notifyIconTray.BalloonTipText = "";

                            frmProgress.SetProgressBarValue(0);
                            frmProgress.Hide();
                            attr.fBkupstart = "";
                            return;
                        }
                        else
                        {
                            objParser.XMLParser(strData, ref attr);

                            // Here any percentage with fBkupstart "0" updates the bar, as in the
                            // message path above.
                            if (!string.IsNullOrEmpty(attr.fTotpercentage) && attr.fBkupstart == "0")
                            {
                                // A percentage of "0" still builds the full status text here,
                                // unlike the message path, which uses only the click-for-details
                                // text in that case.
                                strBalloonTipText = strOperationType + Utility.LocalizationUtility.GetLocalizedMessage("MSG_STAT") + attr.fTotpercentage + "%" + Utility.LocalizationUtility.GetLocalizedMessage("MSG_COMPL") + Utility.LocalizationUtility.GetLocalizedMessage("MSG_CLICK_DETAILS");

                                frmProgress.SetResetBkpProgressctl(true);
                                // dt_struct was reset at the top of the method, so
                                // UpdateProgressBar receives 0 as the operation code on this path.
                                frmProgress.UpdateProgressBar(attr, (int)dt_struct.dwData);
                            }
                            else if (attr.fBkupstart == "1")
                            {
                                // fDesc is not checked on this path, so a started report shows
                                // fName even when it also has a description.
                                frmProgress.SetLablebox(attr.fName);
                                frmProgress.SetResetBkpProgressctl(false);
                                strBalloonTipText = attr.fName;
                                frmProgress.Hide();
                            }
                            else
                            {
                                frmProgress.SetLablebox("");
                                frmProgress.SetResetBkpProgressctl(false);
                                strBalloonTipText = "";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.pReceiveMsg: " + ex.Message);
            }
        }

        /// <summary>  
        /// It uses native windows function to process it comes after PostMessage
        /// </summary>  
        /// <param name="hWnd">Indicates window  handle</param>
        /// <param name="msg">Indicates message</param>    
        /// <param name="Wparam">Indicates calling function</param>
        /// <param name="lparam">Indicates received data</param>
        /// <returns>Indicates the size of wparam and lparam</returns>
        private int fWindowProc(int hWnd, int msg, IntPtr Wparam, IntPtr lparam)
        {
            try
            {
                // WM_COPYDATA is handled synchronously, before the call returns, which keeps the
                // sender's buffer valid while pReceiveMsg reads it. bpReceiveCall records that
                // such a message arrived.
                if (msg == WM_COPYDATA)
                {
                    bpReceiveCall = true;
                    this.pReceiveMsg(lparam, false);
                }

                // Every message, handled or not, is still passed to lpPrevWndProc, and that
                // procedure's result is returned.
                return CallWindowProc(lpPrevWndProc, hWnd, msg, Wparam, lparam);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.fWindowProc: " + ex.Message);
                // After an exception the message is not forwarded, and 0 is returned.
                return (0);
            }
        }


        /// <summary>  
        /// Gets the user profile in LOCALUSER\user\WINDOWSSERVER.ini file
        /// </summary> 
        /// <param name="strUserName">Indicates the user name</param>
        /// <returns>Returns true is oplan is sub account else returns false</returns>
        private bool CheckforSubAccount(string strUserName)
        {
            string lStrMCAcctype = string.Empty;

            try
            {
                // The SUBACC key is read from the server ini inside the given user's folder.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref lStrMCAcctype);

                // Only "true" counts, after trimming, in any case. " TRUE " is a sub-account,
                // while "1" or "yes" are not. A failed read returns false.
                if (lStrMCAcctype.Trim().ToLowerInvariant() == "true")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.CheckforSubAccount: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks whether the user account has exceeded specified quota limit
        /// </summary>
        /// <param name="strUserName">Indicates the user name</param>
        /// <returns>Returns true or false</returns>
        private bool CheckforQuotaExceed(string strUserName)
        {
            try
            {
                string lStrQuotalimit = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", ref lStrQuotalimit);
                // Only a trimmed "1" means the quota is exceeded. "0", "2" or an empty value
                // return false, and so does an exception.
                if (lStrQuotalimit.Trim() == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.CheckforQuotaExceed: " + ex.Message);
                return false;
            }
        }

        /// <summary>  
        /// Gets the last backup time from the LocalUser\Common\Brivedor.Ini file
        /// </summary> 
        private string GetLastBackup(string strUserName)
        {
            string lstrLB = "";
            string[] sLB = null;
            string strBkupStatus = "";
            DateTime deLBTime;
            string strLastbkupmonitor = "";
            try
            {
                strLastbkupmonitor = string.Empty;
                strBkupStatus = string.Empty;
                // The key is "LastBackupMonitor-" plus the user name, such as
                // "LastBackupMonitor-user1", in the shared ini.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "LastBackupMonitor-" + strUserName, ref lstrLB);

                if (lstrLB.Trim() != "")
                {
                    sLB = lstrLB.Split(new char[] { '/' });
                    // The parts are split on '/' as month, day, year, hour, minute, second (sLB[0]
                    // month, sLB[1] day, sLB[2] year). Fewer than six parts give an empty status,
                    // and extra parts are ignored. A non-numeric or out-of-range part throws, and
                    // the catch returns "".
                    if (sLB.Length >= 6)
                    {
                        deLBTime = new DateTime(int.Parse(Util.ConvertToType("Int32", sLB[2])), int.Parse(Util.ConvertToType("Int32", sLB[0])), int.Parse(Util.ConvertToType("Int32", sLB[1])), int.Parse(Util.ConvertToType("Int32", sLB[3])), int.Parse(Util.ConvertToType("Int32", sLB[4])), int.Parse(Util.ConvertToType("Int32", sLB[5])));
                        // Elapsed time is measured against local time. A stamp in the future gives
                        // negative components, so no branch below matches and ElapsedTime stays
                        // empty.
                        System.TimeSpan elapsedSpan = System.DateTime.Now.Subtract(deLBTime);

                        string ElapsedTime = string.Empty;

                        // At most the two largest units are shown, and the second only when it is
                        // nonzero. 1 day 3 h 20 min shows days and hours. 1 day 0 h 20 min shows
                        // the day alone. 5 min 0 s shows minutes alone.
                        if (elapsedSpan.Days > 0)
                        {
                            ElapsedTime = string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_DAYS"), elapsedSpan.Days.ToString());

                            if (elapsedSpan.Hours > 0)
                            {
                                ElapsedTime = ElapsedTime + " " + string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_HR"), elapsedSpan.Hours.ToString());
                            }
                        }
                        else if (elapsedSpan.Hours > 0)
                        {
                            ElapsedTime = string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_HR"), elapsedSpan.Hours.ToString());
                            if (elapsedSpan.Minutes > 0)
                            {
                                ElapsedTime = ElapsedTime + " " + string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_MN"), elapsedSpan.Minutes.ToString());
                            }
                        }
                        else if (elapsedSpan.Minutes > 0)
                        {
                            ElapsedTime = string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_MN"), elapsedSpan.Minutes.ToString());
                            if (elapsedSpan.Seconds > 0)
                            {
                                ElapsedTime = ElapsedTime + " " + string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_S"), elapsedSpan.Seconds.ToString());
                            }
                        }
                        else if (elapsedSpan.Seconds > 0)
                        {
                            // Under one second no branch matches, and the elapsed text stays empty
                            // inside the status message.
                            ElapsedTime = string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_S"), elapsedSpan.Seconds.ToString());
                        }

                        if (strLastbkupmonitor.Equals("1"))
                        {
                            strBkupStatus = string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_BKPD_AGO"), ElapsedTime);
                        }
                        else
                        {
                            strBkupStatus = string.Format(Utility.LocalizationUtility.GetLocalizedMessage("MSG_THERE_NOBKP_ATMPT"), ElapsedTime);
                        }
                    }
                }
                // An empty string comes back when no stamp is stored.
                return strBkupStatus;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.GetLastBackup: " + ex.Message);
                return "";
            }
        }

        /// <summary>  
        ///  Indicates whether local scheduled job is started
        /// </summary> 
        private bool CheckforSchduleBackupStatus()
        {
            string strSchStatus = "";
            try
            {
                // objUtil is replaced with a new Util on each call, and the catch below traces
                // through that new instance.
                objUtil = new Util(LOCALPATH, FILEPATHNAME);
                // The cached IniParams value takes priority. The file is read only when the key is
                // absent, which happens when LoadIniDetails found no status and no report has
                // arrived yet.
                if (IniParams.ContainsKey("SCHJOBSTARTED"))
                {
                    strSchStatus = IniParams["SCHJOBSTARTED"];
                }
                else
                {
                    strSchStatus = objUtil.CustomXMLReadTagValue(LOCALPATH + "\\" + IBCOMMON + "\\", SCHDATAFILE, "status");
                }
                // Status "1" means running. It returns true and restarts the timer that the "2"
                // branch measures from.
                if (Util.StripNull(strSchStatus, false).Trim() == "1")
                {
                    dtPrvStatus = System.DateTime.Now;
                    return true;
                }
                else if (Util.StripNull(strSchStatus, false).Trim() == "2")
                {
                    // The first "2" seen, while sDTPrvStatus is still empty, starts the timer.
                    // This method never clears sDTPrvStatus, so that start happens only once per
                    // form.
                    if (sDTPrvStatus == "")
                    {
                        dtPrvStatus = System.DateTime.Now;
                        sDTPrvStatus = System.DateTime.Now.ToString();
                    }

                    System.TimeSpan elapsedSpan = System.DateTime.Now.Subtract(dtPrvStatus);

                    // Minutes is the minutes component (0 to 59) of the span, not the total. For
                    // example, 2 min 30 s gives 2, which rewrites the schedule status to "0"
                    // through ChangeSchFileData and restarts the timer.
                    if (elapsedSpan.Minutes >= 2)
                    {
                        objUtil.ChangeSchFileData("0", string.Empty);
                        dtPrvStatus = System.DateTime.Now;
                    }

                }
                // Status "2", and any other status, returns false.
                return false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.CheckforSchduleBackupStatus: " + ex.Message);
                return false;
            }
        }

        /// <summary>  
        /// Checks whether atleast one scheduled job exists under the user
        /// </summary> 
        /// <param name="sUserName">Indicates the username</param> 
        /// <returns>Returns true or false</returns>  
        private bool CheckforEmptySchJob(string sUserName)
        {
            // Returns true when this user has no valid scheduled job, and false when one is found.
            // It also returns false after an exception.
            bool bRetVal = false;

            string sData = string.Empty;
            try
            {
                if (File.Exists(LOCALPATH + IBCOMMON + "\\" + SCHDATAFILE))
                {
                    objUtil.Read_File(LOCALPATH + IBCOMMON + "\\", SCHDATAFILE, ref sData);

                    if (!string.IsNullOrEmpty(sData))
                    {
                        // As in LoadIniDetails, the split is on LF only, so a trailing CR stays on
                        // each line.
                        string[] sLine = sData.Split(new char[] { Convert.ToChar(0x0A) });
                        if (sLine.Length != 0)
                        {
                            for (int i = 0; i < sLine.Length; i++)
                            {
                                // If every line is empty, for example data made only of line
                                // feeds, bRetVal stays false.
                                if (sLine[i] != "")
                                {
                                    IDComponent.Utility.GlobalType.Scheduledval objScheduledval = new IDComponent.Utility.GlobalType.Scheduledval();

                                    // A job counts only when its username equals sUserName
                                    // exactly, with a backup-set name and a scheduled day. For
                                    // lines [another user's job, this user's job], the first sets
                                    // true, then the second sets false and stops the loop.
                                    objUtil.LoadToSchedulerStruct(sLine[i], ref objScheduledval);
                                    // Each non-empty line overwrites bRetVal until a valid job for
                                    // the user is found, which ends the search.
                                    if (!string.IsNullOrEmpty(objScheduledval.BackupsetName) && !string.IsNullOrEmpty(objScheduledval.username) && objScheduledval.username == sUserName && !string.IsNullOrEmpty(objScheduledval.ScheduledForDay))
                                    {
                                        bRetVal = false;
                                        break;
                                    }
                                    else
                                    {
                                        bRetVal = true;
                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        // An existing but empty file returns true without touching IniParams. Only
                        // the missing-file case below also records ScheduleEmpty and bEmptySch.
                        bRetVal = true;
                    }
                }
                else
                {
                    AddToIniParams("ScheduleEmpty", "1");
                    bEmptySch = true;
                    bRetVal = true;
                }

                return bRetVal;
            }
            catch (Exception)
            {
                // Any exception gives false, the same result as finding a job.
                return false;
            }
        }
        #endregion
    }
}
