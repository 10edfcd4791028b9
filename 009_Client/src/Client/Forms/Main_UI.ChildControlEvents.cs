/*
 * Event handlers that the main window attaches to its child controls and forms, turning their
 * events into tab switches, panel changes and TCP messages to the backup service. The disk image
 * and system backup forms open the scheduler tab for a chosen backup set and record which page the
 * back arrow returns to. Backup set add, rename, delete and content changes are sent to the
 * service through the shared TCPClientWrapper instance. Logout after adoption, computer linking
 * and exclude-list restarts run short sequences of profile reads, service messages and UI updates.
 * A ten second WinForms timer shows a save status panel in place of the scheduler panels and later
 * puts back their saved visibility.
 */
#region References
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using Client.Forms;
using Client.Utility;
using IDComponent;
using IDComponent.MFTEnumeration;
using IDComponent.TCP;
using IDComponent.Utility;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UserControls;
using UserControls.Utility;
using Timer = System.Windows.Forms.Timer;
using Backup.Forms;
using Backup.Controls;
using Backup;
using System.Management;
using System.Management.Automation.Runspaces;
using AdvanceBackup;
using System.Web.UI;
#endregion
namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        #region globalvariables
        private string PVT_KEY;
        private string IBCOMMON;
        private string IBWINSERVERINI;
        private string IBWINIDRIVEINI;
        private string ELMERAIDRIVE;
        private string APP_VERSION;
        private string SCHDATAFILE;
        private string BKPSETXML;
        private string BACKUP_LOCATION;
        private string APP_ID;
        private string IBLOCAL_PATH_FILE_NAME;
        private string IBID_DISKIMAGEBACKUPEXE;
        private string SCH_TERM_FILE;
        private string SCH_RESTORE_TERM_FILE;
        private string DEFAULT_BKPSET;
        private string LOCALBKPSET_NAME;
        private string strAdvBkpSetName;
        private string strLastHeaderText = string.Empty;
        public Dictionary<string, DriveType> drivesInfo;
        private string sFromTabPage = string.Empty;
        /// <summary>
        /// Where the current login came from; it is not read or written in this part of the class.
        /// </summary>
        private Login.LoginSource currentLoginSource;
        private string m_ItemCount;
        private List<FolderSizeList> FolderDataItems;
        private Hashtable Folderpaths;
        Panel pnl_dummy7;
        private string ServiceName;
        private string sPrvItem;
        private string g_strCmdOptions;
        public Hashtable Excludefolderfiles;
        public List<string> Excludepartialfile;
        public List<string> Excludepartialfolder;
        private List<string> lstExcludefolderfiles;
        private string IDREGPATH;
        /// <summary>
        /// Polling timer that advancedBackup1_StopServicePolling stops or restarts, together with
        /// waittimer and the serveractivecalls list.
        /// </summary>
        private System.Timers.Timer servicetestertimer;
        private System.Timers.Timer waittimer;
        /// <summary>
        /// Pending service calls; emptied whenever polling is stopped.
        /// </summary>
        private List<string> serveractivecalls = new List<string>();
        private string bckuprunningforprofile = null;
        private string restrunningforprofile = null;
        private string m_VersionFileName = String.Empty;
        private string m_SreachPath = String.Empty;
        private string sPrvSizeCalcBackupset;
        private string strCurLanguageCode;
        private List<VersionDetails> VerDetailInitList;
        private List<VersionDetails> VersionDetailsLst;
        private Hashtable HASH_DUPLICATE;
        private string MAPPED_DRIVE_BACKUPSET_NAME;
        private string searchAccount;
        private string searchTrash;
        private string searchPoratble;
        private int m_LogFilterDays = 0;
        public string sOutlookExpPath = "";
        public string sOutlookPath = "";
        private string strSnapshotErrorString;
        System.Resources.ResourceManager resourceManager;
        private string strResourceValue;
        int lastSelectedIndexOfRestoreTree;
        private string strDonotShowAgain;
        Dictionary<string, string> dictLogSummaryKeys = new Dictionary<string, string>();
        /// <summary>
        /// Hides the save status panel when it ticks; DisplaySaveChangesPopup sets its interval and
        /// handler.
        /// </summary>
        System.Windows.Forms.Timer timer_UpdateSaveStatus;
        private List<ComboBoxItemDeviceID> lstTmpdeviceIDNodes;
        private string backupLocation;
        private object syncobject;
        private bool bRefreshCompleted;
        private object privateKeyWindowLock;
        private object lockUpgradeObj;
        private string sPrevBkpset;
        /// <summary>
        /// Name of the backup set last reported by backupControl_OnBackupsetChanged.
        /// </summary>
        public string m_CurrentBackupSet;
        #endregion
        #region Internal Events

        /// <summary>
        /// Reload the network backup set on backup location change
        /// </summary>
        private void OnlineBackupControl_ReloadNetworkBackupset()
        {
            // Passes straight to the network backup control, which rebuilds its own backup set
            // view.
            NetworkBackupControl.ReloadBackupSet();
        }

        /// <summary>
        /// This will check powershell is avilable in system
        /// </summary>
        /// <returns></returns>
        private bool IsPowershellInstalled()
        {
            // Stays false unless a PowerShell instance is created; any exception from
            // PowerShell.Create is traced and the method returns false.
            bool bPowershellExist = false;
            try
            {
                using (PowerShell PowerShellInstance = PowerShell.Create())
                {
                    if (PowerShellInstance != null)
                    {
                        bPowershellExist = true;
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
            return bPowershellExist;
        }

        /// <summary>
        /// Opens the scheduler tab for the backup set chosen on the disk image form, then hides
        /// that form. A set name ending in "[local]" in any letter case, e.g. "Docs [Local]", marks
        /// a local scheduled backup; any other name marks an online one.
        /// </summary>
        private void DiskImageForm_LaunchSchedulerScreen(AdvanceBackup.ScheduleEventArgs e)
        {
            try
            {
                strAdvBkpSetName = e.BackupSet.ToString();
                if (e.BackupSet.ToLowerInvariant().EndsWith("[local]"))
                {
                    bIsLocalSchBackup = true;
                }
                else
                {
                    bIsLocalSchBackup = false;
                }
                bIsSrvrLocalBkpSelected = e.IsLocalBackup;
                // The set is added to the scheduler combo box after the tab switch, so the
                // scheduler page is active when it gets the name.
                tab_MainTabCntrl.SelectedTab = tab_MainTabCntrl.TabPages["Schtabpage"];
                schControl.AddBackupsetToSchCmbbox(e.BackupSet);
                // Parent to BlueStrip and set its position in parent coordinates
                pic_Back.Parent = pnl_BlueStrip;
                // Obtain screen coordinates from parent
                Point parentPointToScreen = this.PointToScreen(pic_Back.Location);
                // Convert those screen coordinates to new Parent's (blue strip) coordinates.
                parentPointToScreen = pnl_BlueStrip.PointToClient(parentPointToScreen);
                // The back arrow goes 10 pixels from the left edge of the blue strip, level with
                // the header label.
                pic_Back.Location=new Point(10, lbl_Header.Top);
                pic_Back.Visible = true;
                // Records the page the back arrow returns to; the system backup handler stores a
                // different page.
                sFromTabPage = "Backuptabpage";
                pic_Back.BringToFront();
                // Launched is cleared before the form is hidden, so the disk image control counts
                // as closed once the scheduler takes over.
                diskImageForm.DiskImageControl.Launched = false;
                diskImageForm.Hide();
            }
            catch (Exception)
            {
            }

        }


        private void OnlineBackupControl_BackupPendingNotificationEvent(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// To Handle Logout if user adopted by other machine
        /// </summary>
        public void LogOffFromAccount()
        {
            Client.Utility.GlobalOperation globalOperation = new GlobalOperation();
            // Builds its own Util rooted at the application path instead of using the class's
            // objUtil, so this method can be called from outside the form.
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(globalOperation.sAppPath, globalOperation.sEXEPath);
            try
            {
                Backup.Forms.AdoptPCHome frmAdoptPCHome = (Backup.Forms.AdoptPCHome)Application.OpenForms["AdoptPCHome"];
                // A form counts as closed when it is not in Application.OpenForms or is open but
                // hidden; the same test repeats for each of the five adoption forms.
                bool bAdoptPCHomeClosed = frmAdoptPCHome == null || !frmAdoptPCHome.Visible;
                Backup.Forms.AdoptPC frmAdoptPC = (Backup.Forms.AdoptPC)Application.OpenForms["AdoptPC"];
                bool bAdoptPCClosed = frmAdoptPC == null || !frmAdoptPC.Visible;
                Backup.Forms.AdoptPCRename frmAdoptPCRename = (Backup.Forms.AdoptPCRename)Application.OpenForms["AdoptPCRename"];
                bool bAdoptPCRenameClosed = frmAdoptPCRename == null || !frmAdoptPCRename.Visible;
                Backup.Forms.AdoptPCReplace frmAdoptPCReplace = (Backup.Forms.AdoptPCReplace)Application.OpenForms["AdoptPCReplace"];
                bool bAdoptPCReplaceClosed = frmAdoptPCReplace == null || !frmAdoptPCReplace.Visible;
                Backup.Forms.AdoptPCResult frmAdoptPCResult = (Backup.Forms.AdoptPCResult)Application.OpenForms["AdoptPCResult"];
                bool bAdoptPCResultClosed = frmAdoptPCResult == null || !frmAdoptPCResult.Visible;
                // Logout runs only when no adoption form is showing. The non-short-circuit &
                // evaluates all five flags, so the status written in the else branch is always
                // False.
                if (bAdoptPCHomeClosed & bAdoptPCClosed & bAdoptPCRenameClosed & bAdoptPCReplaceClosed & bAdoptPCResultClosed)
                {
                    // Both branches run the same steps: disconnect, show the replaced-computer
                    // message, size the login box for an error, clear the password and show the
                    // username screen. Off the UI thread they are marshalled through Invoke.
                    if (frmLogin.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)(() =>
                        {
                            frmLogin.Disconnect(this);
                            frmLogin.SetErrorMessage("You have been logged out as this computer has been replaced by another computer.");
                            frmLogin.SetWinSizeProper((int)LoginResponseBoxState.Error);
                            frmLogin.textBox_Password.Text = string.Empty;
                            ShowLoginScreen("loginusername", string.Empty);
                        }));
                    }
                    else
                    {
                        frmLogin.Disconnect(this);
                        frmLogin.SetErrorMessage("You have been logged out as this computer has been replaced by another computer.");
                        frmLogin.SetWinSizeProper((int)LoginResponseBoxState.Error);
                        frmLogin.textBox_Password.Text = string.Empty;
                        ShowLoginScreen("loginusername", string.Empty);
                    }
                    // Stores AdoptLogout = 1 in the user's server ini under the common folder,
                    // after the login screen has been shown.
                    objUtil.WriteUserProfile(globalOperation.sAppPath + IBCOMMON + @"\" + globalOperation.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", "1");
                }
                else
                    objUtil.Write_Trace("Adoption logout failed, condition failed. adopt status : " + (bAdoptPCHomeClosed & bAdoptPCClosed & bAdoptPCRenameClosed & bAdoptPCReplaceClosed & bAdoptPCResultClosed).ToString());
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("LogOffFromAccount: " + ex.Message);
            }
        }

        private void SysBackupForm_LaunchSchedulerScreen(AdvanceBackup.ScheduleEventArgs e)
        {
            try
            {
                strAdvBkpSetName = e.BackupSet.ToString();
                if (e.BackupSet.ToLowerInvariant().EndsWith("[local]"))
                {
                    bIsLocalSchBackup = true;
                }
                else
                {
                    bIsLocalSchBackup = false;
                }
                bIsSrvrLocalBkpSelected = e.IsLocalBackup;
                tab_MainTabCntrl.SelectedTab = tab_MainTabCntrl.TabPages["Schtabpage"];
                schControl.AddBackupsetToSchCmbbox(e.BackupSet);
                // Parent to BlueStrip and set its position in parent coordinates
                pic_Back.Parent = pnl_BlueStrip;
                // Obtain screen coordinates from parent
                Point parentPointToScreen = this.PointToScreen(pic_Back.Location);
                // Convert those screen coordinates to new Parent's (blue strip) coordinates.
                parentPointToScreen = pnl_BlueStrip.PointToClient(parentPointToScreen);
                pic_Back.Location=new Point(10, lbl_Header.Top);
                pic_Back.Visible = true;
                sFromTabPage = "DummyTabPage";
                pic_Back.BringToFront();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Link computer when logged in 
        /// </summary>
        public void LinkComputer()
        {
            // Asks the service for the account's devices. With none it requests a new bucket;
            // otherwise it pushes the default set content, runs adoption on the UI thread, reads
            // the chosen DeviceId back from the profile and reports a successful adoption. The
            // device combo box is filled last.
            List<ComboBoxItemDeviceID> deviceIDNodes = new List<IDComponent.Utility.ComboBoxItemDeviceID>();
            GlobalOperation gOpn = new GlobalOperation();
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(gOpn.sLogPath, gOpn.sEXEPath);
            bool bDeviceListResult = false;
            string sSelectedComputer = string.Empty;
            deviceIDNodes = InvokeDeviceListCommand(gOpn, out bDeviceListResult);
            if (bDeviceListResult)
            {
                if (deviceIDNodes.Count == 0)
                {
                    // An empty device list means the account has no computer to adopt yet, so a
                    // new bucket is requested and its result becomes the selected computer.
                    sSelectedComputer = RequestForNewBucket(deviceIDNodes, gOpn, objUtil);
                }
                else
                {
                    // The default backup set content goes to the service before the adoption
                    // dialog opens.
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.SEND_BACKUPSET_CONTENT_TO_SERVER, DEFAULT_BKPSET));
                    bool isAdoptionSuccessfull = false;
                    // AdoptPC shows forms, so it always runs on the UI thread; the local flag is
                    // captured by the delegate and read once Invoke returns.
                    if (this.InvokeRequired)
                        this.Invoke((MethodInvoker)delegate
                        {
                            isAdoptionSuccessfull = AdoptPC(deviceIDNodes, false);
                        });
                    else
                        isAdoptionSuccessfull = AdoptPC(deviceIDNodes, false);
                    // The list is fetched again so the combo box includes the adopted computer.
                    // This also replaces bDeviceListResult, so on this path the combo box is
                    // filled only if this second query succeeds.
                    deviceIDNodes = InvokeDeviceListCommand(gOpn, out bDeviceListResult);
                    // The adoption writes DeviceId to the user's profile; reading it here
                    // overwrites sSelectedComputer with the computer to select.
                    objUtil.ReadUserProfile(gOpn.sAppPath + IBCOMMON + @"\" + gOpn.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, @"DeviceId", ref sSelectedComputer);
                    if (isAdoptionSuccessfull)
                    {
                        TCPClient client = TCPClientWrapper.Instance;
                        // Reports the adoption as an AdoptedComputer change of the default set,
                        // with an empty content list and the profile name stripped of special
                        // characters.
                        BackupSetContentChanged bkpConetnt = new BackupSetContentChanged(gOpn.sUsername, DEFAULT_BKPSET, false, BackupSetChangeType.AdoptedComputer, new List<string>(), string.Empty, EnumRequestSource.ONLINE_WITHOUT_SCHEDULER)
                        {
                            ProfileName = IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename())
                        };
                        client.SendMessage(bkpConetnt);
                    }
                }
                // On the new-bucket path this flag still holds the result of the first device list
                // query.
                if (bDeviceListResult)
                {
                    FillComboDeviceList(deviceIDNodes, sSelectedComputer);
                }
            }
        }
        private void SetOnlineBkpHasMapDrive(bool mappedSetExists)
        {
            bOnlineBkpHasMapDrive = mappedSetExists;
        }
        private void settingsControl_VerifySelectionNowClicked(object sender, EventArgs e)
        {
            GlobalOperation gOpn = new GlobalOperation();
            string sBkpType = string.Empty;
            // A running backup matters only when the profile's BACKUPTYPE is ONLINE_INT or
            // ONLINE_SCH. Answering No leaves without sending anything; any other backup type
            // falls through to send the content.
            if (bBackupIsRunning)
            {
                objUtil.ReadUserProfile(gOpn.sAppPath + IBCOMMON + @"\" + gOpn.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, @"BACKUPTYPE", ref sBkpType);
                if (sBkpType == "ONLINE_INT" || sBkpType == "ONLINE_SCH")
                {
                    if (DialogResult.Yes == UserControls.MessageBoxForm.Show("Backup is in Progress. Click on 'Yes' if you wish to restart the ongoing backup. Click 'No' otherwise.", MessageBoxFormButtons.YesNo))
                    {
                        string xmlDetails = string.Format("<item username=\"{0}\" optype=\"{1}\"/>", gOpn.sUsername, @"backup");
                        // The remote stop for the default set is sent first, followed by a one
                        // second pause, and only then is the local control stopped with code "98".
                        TCPClientWrapper.Instance.SendMessage(new ApplicationCommand("MAINUI", ApplicationCommands.REMOTE_STOP_BACKUP_OR_RESTORE, xmlDetails, Process.GetCurrentProcess().Id, @"Default BackupSet_" + Environment.UserName));
                        Thread.Sleep(1000);
                        OnlineBackupControl.StopBackup("98");
                    }
                    else
                        return;
                }
            }
            List<string> lstBkpContents = new List<string>();
            string prflName = IDComponent.Utility.Util.StripSpecialChars(IDComponent.Utility.Util.GetCurrentProfilename());
            // The set name uses the current profile name with special characters stripped, e.g.
            // "Default BackupSet_" plus the stripped name.
            string strBkpSetName = @"Default BackupSet_" + prflName;
            objUtil.GetBackupSetContent(strBkpSetName, gOpn.sUsername, ref lstBkpContents);
            TCPClient client = TCPClientWrapper.Instance;
            // The set's current content is read from disk and sent as a ContentChanged message
            // flagged ONLINE_INTERNAL_RETRY, so the service checks the selection again.
            BackupSetContentChanged bkpConetnt = new BackupSetContentChanged(gOpn.sUsername, strBkpSetName, false, BackupSetChangeType.ContentChanged, lstBkpContents, string.Empty, EnumRequestSource.ONLINE_INTERNAL_RETRY)
            {
                ProfileName = prflName
            };
            client.SendMessage(bkpConetnt);
        }
        private void settingsControl_ExcludeListChanged(bool isBackupRunning)
        {
            objUtil.Write_Trace("[ExcludeListChange:2 - Received ExcludeListChanged event");
            GlobalOperation gOpn = new GlobalOperation();
            string xmlDetails = string.Format("<item username=\"{0}\" optype=\"{1}\"/>", gOpn.sUsername, @"backup");
            // This set name is built from Environment.UserName as it stands, with no
            // StripSpecialChars call.
            string backupSet = @"Default BackupSet_" + Environment.UserName;
            if (isBackupRunning)
            {
                // With a backup running, the restart message carries true, the handler waits one
                // second and then stops the local backup with code "101". Otherwise only a message
                // carrying false is sent.
                TCPClientWrapper.Instance.SendMessage(new RestartBackupMessage(true, gOpn.sUsername, Environment.UserName, backupSet, xmlDetails));
                Thread.Sleep(1000);
                OnlineBackupControl.StopBackup("101");
            }
            else
                TCPClientWrapper.Instance.SendMessage(new RestartBackupMessage(false, gOpn.sUsername, Environment.UserName, backupSet, xmlDetails));
        }
        private void advancedBackup1_ItemDragDropped(object sender, ItemDragDroppedEventArgs e)
        {
            tab_MainTabCntrl.SelectedTab = Backuptabpage;
        }

        private void backupControl_ItemDragDropped(object sender, ItemDragDroppedEventArgs e)
        {
            tab_MainTabCntrl.SelectedTab = Servertabpage;
        }
        private void advancedBackup1_StopServicePolling(object sender, IDComponent.Utility.Util.StatusEventArgs e)
        {
            // Status "1" stops both timers and drops the pending calls. Any other status starts
            // the polling timer again and re-enables the wait timer, leaving serveractivecalls as
            // it is.
            if (e.Status == "1")
            {
                serveractivecalls.Clear();
                servicetestertimer.Stop();
                servicetestertimer.Enabled = false;
                waittimer.Stop();
                waittimer.Enabled = false;
            }
            else
            {
                servicetestertimer.Start();
                servicetestertimer.Enabled = true;
                waittimer.Enabled = true;
            }
        }

        private void backupControl_OnBackupsetAdded(string backupsetname)
        {
            try
            {
                // A new set only changes the set name list the service keeps for remote
                // management; failures are traced, not thrown.
                UpdateRemoteManageStorge(true);
            }
            catch (System.Exception ex)
            {
                Write_Trace("backupControl_OnBackupsetAdded: " + ex.Message);
            }
        }

        private void backupControl_OnBackupsetChanged(string backupsetname)
        {
            m_CurrentBackupSet = backupsetname;
        }

        public bool IsNetworkBackupsetAvailable(string username)
        {
            // The mapped drive set is named from the Windows user name with special characters
            // stripped. The result is true only if its content file can be read and lists at least
            // one item.
            string backupSet = @"MappedDriveBackupSet_Online_" + IDComponent.Utility.Util.StripSpecialChars(Environment.UserName);
            List<string> lstBkpContents = new List<string>();
            GlobalOperation gOpn = new GlobalOperation();
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(gOpn.sLogPath, gOpn.sEXEPath);
            return objUtil.ReadBackupSetContent(backupSet, username, ref lstBkpContents) && lstBkpContents.Count > 0;
        }
        #endregion

        private void Main_UI_UpdateSaveStatus(object sender, IDComponent.Utility.Util.UpdateStatusEventArgs e)
        {
            DisplaySaveChangesPopup(e.IsSuccess);
        }

        public void DisplaySaveChangesPopup(bool IsSuccess)
        {
            // On failure any save status panel is removed at once and the timer is stopped, so no
            // later tick restores the panels a second time.
            if (!IsSuccess)
            {
                UpdateSchAndSaveStatusPanel(false);
                timer_UpdateSaveStatus.Enabled = false;
                return;
            }
            // The panel stays up for 10 seconds. Tick is removed and then added again, so repeated
            // calls leave exactly one handler attached.
            timer_UpdateSaveStatus.Interval = 10000;
            timer_UpdateSaveStatus.Enabled = true;
            timer_UpdateSaveStatus.Tick -= new EventHandler(timer_UpdateSaveStatus_Tick);
            timer_UpdateSaveStatus.Tick += new EventHandler(timer_UpdateSaveStatus_Tick);
            UpdateSchAndSaveStatusPanel(true);
        }

        private void UpdateSchAndSaveStatusPanel(bool displaySaveStaus)
        {
            if (displaySaveStaus)
            {
                // The scheduler panels' visibility is saved before they are hidden, and a later
                // call with false puts it back. Calls should alternate: a second true in a row
                // would save the already hidden state.
                schStatus = this.pnl_SchBackup.Visible;
                schNextStatus = this.pnl_NextSchTime.Visible;
                pnl_SchBackup.Visible = false;
                pnl_NextSchTime.Visible = false;
            }
            else
            {
                pnl_SchBackup.Visible = schStatus;
                pnl_NextSchTime.Visible = schNextStatus;
            }
            this.pnlSaveStatus.Visible = displaySaveStaus;
            // Brought to the front so the save status panel is drawn over anything at the same
            // position.
            pnlSaveStatus.BringToFront();
        }

        private void timer_UpdateSaveStatus_Tick(object sender, EventArgs e)
        {
            // One tick ends the popup; the timer is disabled so it does not fire again until the
            // next successful save.
            UpdateSchAndSaveStatusPanel(false);
            timer_UpdateSaveStatus.Enabled = false;
        }

        private void backupControl_OnBackupSetNameRenamed(string prevbkpset, string updatedbkpset)
        {
            // Nothing happens unless both names are non-empty; the scheduler then renames its
            // record and the service gets the new name list.
            if (!string.IsNullOrEmpty(prevbkpset) && !string.IsNullOrEmpty(updatedbkpset))
            {
                schControl.RenameBckSetName(prevbkpset, updatedbkpset);
                UpdateRemoteManageStorge(true);
            }
        }

        private void UpdateRemoteManageStorge(bool isAdded)
        {
            try
            {
                // The user and profile come from the shared UserDetails object; isAdded is passed
                // on unchanged.
                TCPClientWrapper.Instance.SendMessage(new RemoteManagBkpsetNameCommand(UserDetails.GetUserDetailsObj().sUsername, UserDetails.GetUserDetailsObj().sProfilename, isAdded, "bkpnames"));
            }
            catch (System.Exception ex)
            {
                Write_Trace("UpdateRemoteManageStorge: " + ex.Message);
            }
        }
        private void backupControl_OnDeleteBackupSet(string backupsetname)
        {
            try
            {
                DialogResult dlgResult;

                GlobalOperation gOpn = new GlobalOperation();
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(gOpn.sAppPath, gOpn.sEXEPath);
                // The confirmation text depends on whether the set has schedule data, so the user
                // is told when a schedule will also be removed.
                if (schControl.IsSchDataAvailable(gOpn.sUsername, backupsetname))
                    dlgResult = UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE")
                        , backupsetname), "", MessageBoxFormButtons.YesNo);
                else
                    dlgResult = UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(
                        LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE_WITHOUT_NOTE"),
                        backupsetname), "", MessageBoxFormButtons.YesNo);
                if (dlgResult != DialogResult.Yes)
                    return;
                // The schedule record is removed only when the set itself was removed. The online
                // control and the service's name list are updated either way.
                if (objUtil.RemoveBackupSet(backupsetname, BackupSetType.Edrive, gOpn.sUsername))
                    schControl.RemoveSchRecord(backupsetname);
                OnlineBackupControl.RemoveBackupSet(backupsetname);
                UpdateRemoteManageStorge(false);
            }
            catch (Exception)
            {
                // Exceptions are not handled here; they reach whatever raised the delete event.
                throw;
            }
        }

        private void frmLogin_LoginCompleted(object sender, EventArgs e)
        {
            // IsSettingsTabOpen is a one-time request: after login the settings tab is shown once
            // and the flag is cleared.
            if (IsSettingsTabOpen)
            {
                tab_MainTabCntrl.SelectedTab = Settingstabpage;
                IsSettingsTabOpen = false;
            }
        }

        private void frm_Logview_LogItemDeleted(object sender, EventArgs e)
        {
            // Tells the service that a log item was deleted so its remote log view can update.
            TCPClientWrapper.Instance.SendMessage(new RemoteManageLogCommand(UserDetails.GetUserDetailsObj().sUsername, UserDetails.GetUserDetailsObj().sProfilename, "LogItem"));
        }

        private void backupControl_UpdatePrgrsPercentage(object sender, IDComponent.Utility.Util.ProgressStateEventArgs e)
        {
            lbl_BkpPerctDispaly.Text = e.ProgrsPercentage;
            lbl_BkpPerctDispaly.Visible = e.bIsLabelVisible;
            if (lbl_BkpPerctDispaly.Visible)
            {
                // Centres the percentage under the message label: with the message at Left 100 and
                // Width 200 and a percentage Width of 40, Left becomes 100 + (100 − 20) = 180.
                lbl_BkpPerctDispaly.Left = lbl_BkpMsgDisplay.Left + ((lbl_BkpMsgDisplay.Width / 2) - (lbl_BkpPerctDispaly.Width / 2));
            }
            // The vertical position is set even when the label is hidden, so it sits one pixel
            // under the message whenever it appears.
            lbl_BkpPerctDispaly.Top = lbl_BkpMsgDisplay.Bottom + 1;
        }

        private void settingsControl_LanguageChanged(object sender, EventArgs e)
        {
            // A new language takes effect only by closing the application.
            ApplicationClose();
        }
        private void backupControl_BackupTypeChanged(bool isOnline)
        {
            if (isOnline)
                SearchBar.m_RoundTextbox.Text = LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_SEARCHACCOUNT");
            else
                SearchBar.m_RoundTextbox.Text = LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_SEARCHPORTABLE");

            // Online and portable are the only two choices, so the local flag is the inverse of
            // isOnline.
            isLocalBackupSelected = !isOnline;
            // The sync panel appears only for online backup and only when a mirror path exists.
            if (!_NoMirrorPath)
                this.pnl_Sync.Visible = isOnline;
            else
                this.pnl_Sync.Visible = false;
            // Right-aligned before the help icon: with a strip 800 wide, a panel 120 wide and a
            // help icon 30 wide, X = 800 − 135 − 30 = 635.
            this.pnl_Sync.Location = new Point(pnl_BlueStrip.Width - (pnl_Sync.Width + 15) - pictHelp.Width, 5);
        }
        private void backupControl_OnBackupsetcontentChanged(string backupsetname)
        {
            try
            {
                // Content changes are sent as a per-set command so the service can refresh remote
                // management of that set.
                TCPClientWrapper.Instance.SendMessage(new RemoteManageBkpSetCommand(UserDetails.GetUserDetailsObj().sUsername, backupsetname, UserDetails.GetUserDetailsObj().sProfilename, "bkpsetcmd"));
            }
            catch (System.Exception ex)
            {
                Write_Trace("backupControl_OnBackupsetChanged: " + ex.Message);
            }
        }

        private void backupControl_ShowBackupSettings(object sender, EventArgs e)
        {
            tab_MainTabCntrl.SelectedTab = Settingstabpage;
        }
        private void SubscribeToServiceStopEvents()
        {
            // Each control's service-stopped event goes through its own one-line handler to
            // HandleServiceStop. The handlers are added with +=, so this method should be called
            // once, or each stop will run HandleServiceStop more than once.
            advancedBackup1.HandleServiceStopped += new EventHandler(advancedBackup1_HandleServiceStopped);
            schControl.HandleServiceStopped += new EventHandler(schControl_HandleServiceStopped);
            frmLogin.HandleServiceStopped += new EventHandler(frmLogin_HandleServiceStopped);
            diskImageForm.DiskImageControl.HandleServiceStopped += new EventHandler(diskImageControl1_HandleServiceStopped);
            OnlineBackupControl.HandleServiceStopped += new EventHandler(backupControl1_HandleServiceStopped);
        }
        private void backupControl1_HandleServiceStopped(object sender, EventArgs e)
        {
            HandleServiceStop();
        }
        private void schControl_HandleServiceStopped(object sender, EventArgs e)
        {
            HandleServiceStop();
        }
        private void advancedBackup1_HandleServiceStopped(object sender, EventArgs e)
        {
            HandleServiceStop();
        }
        private void frmLogin_HandleServiceStopped(object sender, EventArgs e)
        {
            HandleServiceStop();
        }
        private void diskImageControl1_HandleServiceStopped(object sender, EventArgs e)
        {
            HandleServiceStop();
        }
    }
}
