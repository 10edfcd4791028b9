/*
 * Runs the Backup Now workflow for the backup control and the controls used while a backup runs.
 * The Backup Now click checks the service, then settles any backup already running: it writes "3"
 * into a termination file and spins until bckupstopped becomes true, which only BckupStopped sets.
 * It then checks the local target drive and hands the location and online flag to the launch
 * handler. Pause, stop and BackupEnd share bPauseBackup, ScheduleBkpRunning and
 * IsLocalBackupCompleted, so the pause message sent depends on which backup ran last. The profile
 * INI keys and txt files written here carry the state between those steps.
 */
#region USING
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using UserControls;
using System.IO;
using IDComponent;
using UserControls.Utility;
using System.Management;
using Microsoft.Win32;
using IDComponent.Utility;
using IDComponent.Wifi;
using Client.Utility;
using Backup.Properties;
using Backup.Forms;
using IDComponent.TCP;
using NetworkResourceEnumerator;
using System.Linq.Expressions;
using System.Diagnostics;
#endregion USING

namespace Backup.Controls
{
   /// <summary>
   /// This control shows all the detials that are required for the Backup
   /// </summary>
   public partial class BackupControl : UserControl 
   {
        #region EVENTS
       
        /// <summary>
        /// This event is launched when user clicks on the Backup Now button and checks if there is any other backup running or not is so shows error dialog and updates file to terminate existing backup and launches the new backup
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
       private void cstbtnBackupNow_Click(object sender, System.EventArgs e)
       {
           #region INITIALIZE VARIABLES
           // Supplies the log, app and exe paths and the user name that every profile and
           // termination-file path below is built from.
           Client.Utility.GlobalOperation obj = new Client.Utility.GlobalOperation();
           #endregion

           try
           {

               // This handler builds its own Util, but some later writes go through the objUtil
               // field instead, so both instances reach the same INI and txt files.
               Util _objUtil = new Util(obj.sLogPath, obj.sEXEPath);
               string _strUser = "";
               objUtil.ReadUserProfile(obj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                       ELMERAIDRIVE, "UserName", ref _strUser);
               // A stopped service ends the click before any conflict or drive check, so nothing
               // is written to the termination files in that case.
               if (Util.IsServiceStopped())
               {
                   if (this.co != null)
                   {
                       this.co(this, new EventArgs());
                   }
                   return;
               }
               // Only a resource key for the name of the selected backup type, used below in the
               // disk-image conflict message; it does not choose any branch.
               string sBackuptype = string.Empty;
               if (rdbOnlineBackup.Checked)
               {
                   sBackuptype = "BACKUPTYPE_ONLINE";
               }
               else
               {
                   sBackuptype = "BACKUPTYPE_LOCAL";
               }
               //// If the Diskimage backup is running show error and update file to kill the current Diskimage backup

               if (Util.IsExeRunning(IBID_DISKIMAGEBACKUPEXE, false) && bdiskimagerunning == DiskImageOpType.NoOp)
               {
                   // The disk-image check runs only when this control's own disk-image state is
                   // NoOp. The flag is cleared before the prompt so the wait loop below can only
                   // end once BckupStopped(true) runs.
                   bckupstopped = false;
                   if (MessageBoxForm.Show(String.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), LocalizationUtility.GetLocalizedMessage("MSG_DSKIMAGE_BKP"), LocalizationUtility.GetLocalizedMessage(sBackuptype)), "", UserControls.MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                   {
                       // Writes "3" into the disk-image termination file, then pumps messages in a
                       // 1 ms loop. Application.DoEvents keeps the UI thread handling messages, so
                       // a BckupStopped(true) call queued to it can run and end the loop. If that
                       // call never arrives, the click never returns.
                       _objUtil.WriteintoUTF8file(obj.sAppPath, SCH_TERM_FILE_DISKIMG, "3", true);
                       while (!bckupstopped)
                       {
                           System.Threading.Thread.Sleep(1);
                           Application.DoEvents();
                       }

                   }
                   else
                   {
                       return;
                   }

               }
               else if (Util.IsBackupRunning(_strUser))
               {
                   // The running type comes from BACKUPTYPE in the user's server INI. With Online
                   // selected: LOCAL_INT and LOCAL_SCH ask before stopping, CDP_UNDERWAY is
                   // stopped without asking, ONLINE_INT and ONLINE_SCH block the start, and
                   // DISK_IMAGE or any other value goes straight on to the drive checks.
                   string sbackuptype = string.Empty;
                   bckupstopped = false;
                   _objUtil.ReadUserProfile(obj.sAppPath + IBCOMMON + "\\" + _strUser + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BACKUPTYPE", ref sbackuptype);
                   if (rdbOnlineBackup.Checked)
                   {
                       if (sbackuptype == "LOCAL_INT")
                       {
                           bckupstopped = false;
                           if (MessageBoxForm.Show(String.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_ONLINE")), "", UserControls.MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                           {
                               // BlockLocalSummary is set to "1" in the shared INI before the
                               // local termination file is written, so the flag is already in
                               // place when the running local backup stops.
                               _objUtil.WriteUserProfile(obj.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                    ELMERAIDRIVE, "BlockLocalSummary", "1");
                               _objUtil.WriteintoUTF8file(obj.sAppPath, "Localbackup_term_" + obj.sUsername + ".txt", "3", true);

                               while (!bckupstopped)
                               {

                                   System.Threading.Thread.Sleep(1);
                                   Application.DoEvents();

                               }

                           }
                           else
                           {
                               return;
                           }
                       }
                       else if (sbackuptype == "CDP_UNDERWAY")
                       {
                           // A continuous backup is sent the termination value without a prompt
                           // and without waiting on bckupstopped, so the launch goes ahead at
                           // once.
                           _objUtil.WriteintoUTF8file(obj.sAppPath, SCH_TERM_FILE, "3", true);
                       }
                       else if (sbackuptype == "ONLINE_INT" || sbackuptype == "ONLINE_SCH")
                       {
                           // An online backup of either kind is already running, so a second
                           // online start is refused and the handler returns.
                           MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", UserControls.MessageBoxFormButtons.OK);
                           return;
                       }
                       else if (sbackuptype == "LOCAL_SCH")
                       {
                           bckupstopped = false;
                           if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_ONLINE")), "", UserControls.MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                           {
                               _objUtil.WriteintoUTF8file(obj.sAppPath, SCH_TERM_FILE, "3", true);
                               // BackupEnd resets the progress UI and clears ScheduleBkpRunning
                               // before the wait, so pause clicks made after this start use the
                               // non-scheduler path.
                               BackupEnd();

                               while (!bckupstopped)
                               {

                                   System.Threading.Thread.Sleep(1);
                                   Application.DoEvents();

                               }

                           }
                           else
                           {
                               return;
                           }

                       }
                       else if (sbackuptype == "DISK_IMAGE")
                       {

                       }
                   }
                   else
                   {
                       // With Local selected, an interactive backup of either type or a scheduled
                       // local backup blocks the start. CDP is stopped without a prompt, and only
                       // a scheduled online backup gets the stop-and-start prompt.
                       if (sbackuptype == "ONLINE_INT" || sbackuptype == "LOCAL_INT" || sbackuptype == "LOCAL_SCH")
                       {
                           MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPUNDERWAY"), "", UserControls.MessageBoxFormButtons.OK);
                           return;
                       }
                       if (sbackuptype == "CDP_UNDERWAY")
                       {
                           // As in the online branch, no wait follows this write, so the launch
                           // runs straight after it.
                           objUtil.WriteintoUTF8file(obj.sAppPath, SCH_TERM_FILE, "3", true);

                       }
                       else if (sbackuptype == "ONLINE_SCH")
                       {
                           bckupstopped = false;
                           TCPServer.WriteLog("LOCAL_SCH ||ONLINE_SCH recieved" + Util.GetCurrentProfilename() + Environment.NewLine);
                           if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_BKP_IN_PRGRS_STOP_START"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_ONLINE"), LocalizationUtility.GetLocalizedMessage("BACKUPTYPE_LOCAL")), "", UserControls.MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                           {
                               objUtil.WriteintoUTF8file(obj.sAppPath, SCH_TERM_FILE, "3", true);
                               BackupEnd();
                               // Marking the local part complete here makes a later pause click
                               // send onlineBackupPause instead of localBackupPause.
                               IsLocalBackupCompleted = true;
                               while (!bckupstopped)
                               {

                                   System.Threading.Thread.Sleep(1);
                                   Application.DoEvents();

                               }
                           }
                           else
                           {
                               return;
                           }
                       }
                   }
               }

               // if the local selected target drive is not connected
               if (rdbLocalBackup.Checked)
               {
                   // DriveInfo takes the drive root of SelectedDrive.Path. An unusable path throws
                   // ArgumentException, which the outer catch traces. A drive that is not ready
                   // gets a Wi-Fi message or a plain drive message, chosen by its connection type.
                   if (!(new DriveInfo(SelectedDrive.Path).IsReady))
                   {
                       if (SelectedDrive.DriveConnectionType == DriveConnectionType.Wifi)
                       {
                           MessageBoxForm.Show(String.Format(LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_WIFI_NOT_CONNECTED"), SelectedDrive.DisplayName), "", UserControls.MessageBoxFormButtons.OK);

                       }
                       else
                       {
                           MessageBoxForm.Show(String.Format(LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_DRIVE_NOT_CONNECTED"), SelectedDrive.DisplayName), "", UserControls.MessageBoxFormButtons.OK);
                       }
                       return;
                   }
                   // Write access is tested on the portable folder under the drive, not on the
                   // drive root, and a failure stops the start with the permission message.
                   if (!objUtil.ChkforWriteAccess_Folder(SelectedDrive.Path + "\\" + UserDetails.strPortablePath + "\\"))
                   {
                       MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), SelectedDrive.DisplayName), "", UserControls.MessageBoxFormButtons.OK);
                       return;
                   }
                   if (cstmdtgdBkpSetContent.IsBusy)                                    // If the custom tree is updating show error and return
                   {
                       MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_UPDBCKPSET"), "", UserControls.MessageBoxFormButtons.OK);
                       return;
                   }

                   if (SelectedDrive.DriveConnectionType == DriveConnectionType.Wifi)
                   {
                       // The stop prompt below can show only when the profile read yields "1" and
                       // the background or service exe is running; otherwise the scheduled Wi-Fi
                       // backup is left alone.
                       string sWifiSch = "0";
                       // WifelmeRaSch set to "1" means a scheduled Wi-Fi backup exists; it is
                       // only stopped when the background or service process is running.
                       objUtil.ReadUserProfile(obj.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WifelmeRaSch",
                                   ref sWifiSch);
                       if (sWifiSch == "1")
                       {
                           if (Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackgroundExe"), false) ||
                               Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ServiceExe"), false))
                           {
                               if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_SCH_IN_PROG"), "", UserControls.MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                               {
                                   // After Yes the scheduler termination value is written, but
                                   // there is no wait, unlike the conflict branches above.
                                   objUtil.WriteintoUTF8file(obj.sAppPath, SCH_TERM_FILE, "3", true);
                               }
                               else
                               {
                                   return;
                               }
                           }
                       }
                   }

                   // With false this writes "0" to the local and online termination files and "1"
                   // to the interactive-backup files, resets both pause keys to "0" and hides the
                   // progress panel before the launch.
                   UpdateBackupFiles(false);
               }
               // if backup source is empty then return
               if (cstmdtgdBkpSetContent.Items.Count == 0)
               {
                   // An empty backup set that is locked for the selected type ends the click
                   // silently. Otherwise the tree view opens, and the launch goes ahead only if
                   // ShowLocalTreeView returns true.
                   if ((rdbOnlineBackup.Checked && isOnlineBkpSetLocked)
                           || (rdbLocalBackup.Checked && isLocalBkpSetLocked))
                   {
                       return;
                   }

                   if (!ShowLocalTreeView())
                   {
                       return;
                   }
               }

               // Clears focus from any child control of this control before the launch handler
               // runs.
               this.ActiveControl = null;
               // if Launch backup handler is not null then invoke launchbackup handler
               if (cp != null)
               {
                   // For online backups the location text is refreshed first, so the handler gets
                   // the current destination, and the set name is kept in prevbkpset. Local
                   // backups pass the text box unchanged.
                   if (rdbOnlineBackup.Checked)
                   {
                       UpdateBackupDestination();
                       prevbkpset = backupSetName;
                   }
                   cp.Invoke(txtBackupLocation.Text, rdbOnlineBackup.Checked);
                  
               }
           }
           catch (Exception ex)
           {
               // Any exception in the workflow, including the DriveInfo one, is traced with its
               // full ToString and the click ends without launching.
               objUtil.Write_Trace("btnBackupNow_Click: " + ex.ToString());
           }
       }

       /// <summary>
       /// Fills txtBackupLocation for an online backup. When MIRROR in the user's server INI is
       /// anything other than exactly "0", the computer name from GetCompName is shown. Otherwise
       /// the text comes from the file named by the BackupLocation resource in the user's common
       /// folder.
       /// </summary>
       private void UpdateBackupDestination()
       {
           string ch_mirror = string.Empty;
             Client.Utility.GlobalOperation obj = new Client.Utility.GlobalOperation();
             objUtil.ReadUserProfile(obj.sAppPath + IBCOMMON + "\\" + obj.sUsername + "\\", IBWINSERVERINI,
ELMERAIDRIVE, "MIRROR", ref ch_mirror);
             if (ch_mirror != "0")
             {
                 txtBackupLocation.Text = objUtil.GetCompName(userName);
                 return;
             }

                        string filename = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("BackupLocation");
           string destinationpath = string.Empty;
           objUtil.Read_File(UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\" + UserDetails.GetUserDetailsObj().sUsername + "\\",
                        filename, ref destinationpath);
                        txtBackupLocation.Text = destinationpath;
       }
        #region UNUSED EVENT HANDLERS
       private void timer_Demo_Tick(object sender, EventArgs e)
       {

       }

       private void Panels_Click(object sender, EventArgs e)
       {

       }

        #endregion UNUSED EVENT HANDLERS

        #endregion Events

        #region Public Methods
       /// <summary>
       /// Changes the progress label only when it differs from the message for the requested type,
       /// so repeated calls with the same type leave the label alone.
       /// </summary>
       public void SetBackupType(bool IsOnlineBackup)
       {
           try
           {
               if (IsOnlineBackup && lblBkpProgress_BkpCtrl.Text != onlineMsg)
               {
                   lblBkpProgress_BkpCtrl.Text = onlineMsg;
               }
               else if (!IsOnlineBackup && lblBkpProgress_BkpCtrl.Text != localMsg)
               {
                   lblBkpProgress_BkpCtrl.Text = localMsg;
               }
           }
           catch (Exception)
           {
           }
       }
        /// <summary>
        /// This will be called when the timer ticks
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
       private void timer_BackupProgress_Tick(object sender, EventArgs e)
       {
           try
           {
               //update progrssbar value
               prgsbar_LocalBackup.Value = prgsbar_LocalBackup.Value + 1;
               // Each tick moves the bar up by one, and reaching 100 wraps it back to 0. For
               // example, a bar at 99 becomes 100 and is set to 0 on the same tick, so the bar
               // loops and does not track real progress.
               if (prgsbar_LocalBackup.Value >= 100)
               {
                   prgsbar_LocalBackup.Value = 0;
               }

               // The text is cleared on every tick, and the taskbar status gets an empty string,
               // so neither shows a figure while the bar cycles.
               prgsbar_LocalBackup.ProgressText = "";

               IDComponent.Utility.TaskBarAnimator.TaskBarHelper.ShowStatus("");
           }
           catch
           {

           }
       }

        /// <summary>
        /// This gets called when user clicks on pause resume button
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
       private void pic_PauseResume_Click(object sender, EventArgs e)
       {
           // The user name is read from the INI under the log path, while the PAUSEBACKUP writes
           // below go under the app path for that user.
           try
           {
               Client.Utility.GlobalOperation obj = new Client.Utility.GlobalOperation();
               Util _objUtil = new Util(obj.sLogPath, obj.sEXEPath);               
               string _strUser = "";
               _objUtil.ReadUserProfile(obj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                       ELMERAIDRIVE, "UserName", ref _strUser);


               // Toggles pause. The INI keys are written first: PAUSEBACKUP_SCH only while a
               // scheduled backup runs, and PAUSEBACKUP always. Then the flag flips and one
               // PauseCommand with "0" (resume) or "1" (pause) is sent.
               if (bPauseBackup)
               {
                   #region WRITING TO THE FILE
                   if (ScheduleBkpRunning)
                   {
                       _objUtil.WriteUserProfile(obj.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                            ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");
                   }
                   _objUtil.WriteUserProfile(obj.sAppPath + IBCOMMON + "\\" + _strUser + "\\", IBWINSERVERINI,
                           ELMERAIDRIVE, "PAUSEBACKUP", "0");
                   #endregion WRITING TO THE FILE

                   bPauseBackup = false;
                   if (ScheduleBkpRunning)
                   {
                       // The command type is picked in this order: schedulerPause if
                       // ScheduleBkpRunning is set, else localBackupPause until
                       // IsLocalBackupCompleted is true, then onlineBackupPause.
                       TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.schedulerPause, _strUser, "0"));
                   }
                   else
                   {
                       if (!IsLocalBackupCompleted)
                       {
                           TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.localBackupPause, _strUser, "0"));
                       }
                       else
                       {
                           TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.onlineBackupPause, _strUser, "0"));
                       }
                   }
               }
               else
               {
                   #region WRITING TO THE FILE
                   _objUtil.WriteUserProfile(obj.sAppPath + IBCOMMON + "\\" + _strUser + "\\", IBWINSERVERINI,
                           ELMERAIDRIVE, "PAUSEBACKUP", "1");
                   if (ScheduleBkpRunning)
                   {
                       _objUtil.WriteUserProfile(obj.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                            ELMERAIDRIVE, "PAUSEBACKUP_SCH", "1");
                   }
                   #endregion WRITING TO THE FILE
                   bPauseBackup = true;
                   if (ScheduleBkpRunning)
                   {
                       TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.schedulerPause, _strUser, "1"));
                   }
                   else
                   {
                       if (!IsLocalBackupCompleted)
                       {
                           TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.localBackupPause, _strUser, "1"));
                       }
                       else
                       {
                           TCPClientWrapper.Instance.SendMessage(new PauseCommand(PauseType.onlineBackupPause, _strUser, "1"));
                       }
                   }
               }
               // Called with the new flag value to swap the icon and stop or restart the elapsed
               // stopwatch on the UI thread.
               PauseResumeClicked(bPauseBackup);
           }
           catch
           {

           }
       }


        /// <summary>
        /// This gets called when backup is stopped
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
       private void pic_StopBackup_Click(object sender, EventArgs e)
       {
           try
           {
               // The taskbar status is set before anything else, and only a scheduled backup gets
               // the termination-file write.
               IDComponent.Utility.TaskBarAnimator.TaskBarHelper.ShowStatus("0");
               if (ScheduleBkpRunning)
               {
                   Client.Utility.GlobalOperation obj = new Client.Utility.GlobalOperation();
                   // Unlike the Backup Now path, this termination file is written under the log
                   // path, not the app path.
                   objUtil.WriteintoUTF8file(obj.sLogPath,
                        SCH_TERM_FILE, "3", true);
               }
               BackupEnd();


               // With true this writes "3" to the termination files and "0" to the
               // interactive-backup files, and resets both pause keys. Together with BackupEnd
               // this stops the run and clears the paused state.
               UpdateBackupFiles(true);
           }
           catch
           {
           }
       }

        /// <summary>
        /// On Backup End
        /// </summary>
       public void BackupEnd()
       {
           try
           {
               // Stops the progress animation, resets the pause state and elapsed stopwatch, hides
               // the progress and time labels, and restores the file-name label to the Preparing
               // File List text. Any exception is swallowed, so the UI may be only partly reset.
               timer_BackupProgress.Enabled = false;
               pic_PauseResume.Image = global::Backup.Properties.Resources.ide_main_ico_pause;
               bPauseBackup = false;
               bkp_elapsed.Stop();
               bkp_elapsed.Reset();
               ShowBackupProgress(false);
               prgsbar_LocalBackup.Value = 0;
               lblBkpProgressPerc_BkpCtrl.Visible = false;
               lblTimeElapsed.Visible = false;
               lblTimeElapsedVal.Visible = false;
               lblTimeLeft.Visible = false;
               lblTimeLeftVal.Visible = false;
               strResourceValue = LocalizationUtility.GetLocalizationString("MSG_PREP_FILE_LIST");//get 'Preparing File List' label from resx file
               strResourceValue = string.IsNullOrEmpty(strResourceValue) ? LocalizationUtility.GetLocalizationString("MSG_PREP_FILE_LIST") : strResourceValue;

               lblFilePathName.Text = strResourceValue;
               // Clearing this makes the next pause click use the non-scheduler command types, and
               // the stop button skips the scheduler termination write.
               ScheduleBkpRunning = false;
               ((System.Windows.Forms.Control)cstbtnDriveBrowse).Enabled= true;
               prgsbar_LocalBackup.ProgressText = string.Empty;
               // Only the top margin is changed, set to 10; the left, right and bottom margins are
               // copied back unchanged.
               flowLaytButtons.Margin = new System.Windows.Forms.Padding(flowLaytButtons.Margin.Left, 10, flowLaytButtons.Margin.Right, flowLaytButtons.Margin.Bottom);
           }
           catch
           {
           }
       }

        /// <summary>
        /// This function sets the backup stop flag
        /// </summary>
        /// <param name="bstopped">True if backup is to be stopped</param>
       public void BckupStopped(bool bstopped)
       {
           // This is the only place shown that sets bckupstopped, so a call with true is what
           // releases the wait loops in the Backup Now handler.
           bckupstopped = bstopped;
       }

       /// <summary>
       /// Sets the flag that makes pause clicks send onlineBackupPause (true) or localBackupPause
       /// (false) when no scheduled backup runs.
       /// </summary>
       public void SetBackupEndFlag(bool bState)
       {
           try
           {
               IsLocalBackupCompleted = bState;
           }
           catch (Exception)
           {
               
           }
       }
         
        #endregion Public Methods

        #region PRIVATE METHODS
       /// <summary>
       /// This function formats the bytes to KB/MB
       /// </summary>
       /// <param name="bytes">size</param>
       /// <returns>returns the size in KB/MB</returns>
       private string FormatSize(string bytes)
       {
           try
           {
               // The text is converted through Util.ConvertToType and then parsed as a long. Any
               // parse or format failure returns "0" rather than throwing.
               long file_size = Int64.Parse(Util.ConvertToType("int64", bytes));
               return Util.FormatSize(file_size).ToString();


           }
           catch
           {
               return "0";
           }
       }
        /// <summary>
        /// This function formats the file name according the type (Full/Incremental)
        /// </summary>
        /// <param name="filename">File name</param>
        /// <param name="type">Type</param>
        /// <returns>Returns the formatted file name</returns>
       private string FormatFileName(string filename, string type)
       {
           // Type "1" puts the full-backup label in front of the name, type "2" the incremental
           // label, and any other type returns the name unchanged. For example, ("a.txt", "2")
           // gives the incremental label followed by "a.txt".
           switch (type)
           {
               case "1":
                   return LocalizationUtility.GetLocalizationString("MSG_FULLBKP") + filename;

               case "2":
                   return LocalizationUtility.GetLocalizationString("MSG_INCRMTLBKP") + filename;
           }

           return filename;
       }
       /// <summary>
        /// This fucntion is launched when user cliks on the Destination Dir link, it creates the default folder if it does not exists and opens a explorer window
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
       private void lbl_LocalBkpPath_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
       {
           try
           {
               // An empty drive path does nothing. If the drive is ready, the portable folder is
               // created when it is missing and then opened with Process.Start, which Windows
               // shows in the shell. A drive that is not ready gives a message and opens nothing.
               if (!string.IsNullOrEmpty(SelectedDrive.Path))
               {
                   string main_location = string.Format("{0}\\{1}", SelectedDrive.Path, Client.Utility.UserDetails.strPortablePath);
                   DriveInfo CDrive;
                   CDrive = new DriveInfo(SelectedDrive.Path);
                   if (CDrive.IsReady)
                   {
                       if (!Directory.Exists(main_location))
                       {
                           Directory.CreateDirectory(main_location);
                       }
                   }
                   else
                   {
                       MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_LOCALBKP_CANTACESS"));
                       return;
                   }
                   Process.Start(main_location);

               }
           }
           catch
           {
           }

       }

       /// <summary>
       /// bstop picks between two value sets: true writes "3" to the local and online termination
       /// files and "0" to the interactive-backup files; false writes "0" and "1". Both cases then
       /// reset both pause keys to "0", show the pause icon and hide the progress panel.
       /// </summary>
       private void UpdateBackupFiles(bool bstop)
       {
           Client.Utility.GlobalOperation obj = new Client.Utility.GlobalOperation();
           string strUser = "";
           try
           {
               objUtil.ReadUserProfile(obj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                       ELMERAIDRIVE, "UserName", ref strUser);
               // The termination and interactive file names use the user name read from the shared
               // INI, while the second interactive file uses Util.CurrentUser.
               objUtil.WriteintoUTF8file(obj.sAppPath, "Localbackup_term_" + strUser + ".txt", bstop ? "3" : "0", true);
               objUtil.WriteintoUTF8file(obj.sAppPath, "InteractiveBackup.txt", bstop ? "0" : "1", true);
               objUtil.WriteintoUTF8file(obj.sAppPath, "backup_term_" + strUser + ".txt", bstop ? "3" : "0", true);
               objUtil.WriteintoUTF8file(obj.sAppPath, "Localbackup_term_" + strUser + ".txt", bstop ? "3" : "0", true);
               objUtil.WriteintoUTF8file(obj.sAppPath, "InteractiveBackup_" + Util.CurrentUser(obj.sAppPath) + ".txt", bstop ? "0" : "1", true);

               objUtil.ReadUserProfile(obj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                       ELMERAIDRIVE, "UserName", ref strUser);
               objUtil.WriteUserProfile(obj.sAppPath + IBCOMMON + "\\" + strUser + "\\", IBWINSERVERINI,
                       ELMERAIDRIVE, "PAUSEBACKUP", "0");

               objUtil.WriteUserProfile(obj.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                      ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");

               pic_PauseResume.Image = global::Backup.Properties.Resources.ide_main_ico_pause;
               bPauseBackup = false;
               ShowBackupProgress(false);
           }
           catch
           {
           }
       }
       #endregion PRIVATE METHODS

        #region Public Methods

       public void SetLocalQuota(string sQuota)
       {
           try
           {
               // Calls from a worker thread are marshalled to the UI thread by invoking this same
               // method there. Invoke blocks until the label has been set, and the return stops
               // the worker from touching the label itself.
               if (lblSpaceUsed_BkpCtrl.InvokeRequired)
               {
                   QuotaUpdate _invoker = delegate()
                   {
                       SetLocalQuota(sQuota);
                   };
                   this.Invoke(_invoker);
                   return;
               }
               // The label shows the localized Space Used prefix, " : " and the quota text exactly
               // as passed in.
               lblSpaceUsed_BkpCtrl.Text = string.Format("{0} : {1}", LocalizationUtility.GetLocalizedMessage("MSG_SPACEUSED_BKPCTRL"), sQuota);
           }
           catch
           {

           }
       }

       /// <summary>
       /// bPauseBackup is set before the thread check, so the field changes at once even on a
       /// worker thread. The icon and stopwatch changes then run on the UI thread through the
       /// re-invoke.
       /// </summary>
       public void PauseResumeClicked(bool bpause)
       {
           Client.Utility.GlobalOperation obj = new Client.Utility.GlobalOperation();
           Util _objUtil = new Util(obj.sLogPath, obj.sEXEPath);
           bPauseBackup = bpause;
           if (this.InvokeRequired)
           {
               this.Invoke(new PauseDelegate(PauseResumeClicked), new object[] { bpause });
               return;
           }
           // Pausing shows the resume icon and stops the elapsed stopwatch. Resuming shows the
           // pause icon and restarts the stopwatch, which keeps its earlier elapsed time because
           // it is not reset here.
           if (bPauseBackup)
           {
               pic_PauseResume.Image = global::Backup.Properties.Resources.ide_main_ico_resume;
               bkp_elapsed.Stop();
           }
           else
           {
               pic_PauseResume.Image = global::Backup.Properties.Resources.ide_main_ico_pause;
               bkp_elapsed.Start();
           }

       }

       #endregion Public Methods

       #region EVENT HANDLING METHODS CAUSED BY CHANGING OF UI'S STATE
       private void lbl_WaterMarkLocalBkpset_VisibleChanged(object sender, EventArgs e)
       {
           try
           {
               if (lbl_WaterMarkBkpset_BkpCtrl.Visible)
               {
                   // Centres the watermark across the grid, 2 pixels to the right, with its top
                   // edge at half the grid height. For example, a 400-wide, 300-high grid and a
                   // 100-wide label give x = 200 - 50 + 2 = 152 and y = 150.
                   int locn_x = (cstmdtgdBkpSetContent.Width / 2) - (lbl_WaterMarkBkpset_BkpCtrl.Width / 2) + 2;
                   int locn_y = (cstmdtgdBkpSetContent.Height / 2);
                   lbl_WaterMarkBkpset_BkpCtrl.Location = new Point(locn_x, locn_y);
                   lbl_WaterMarkBkpset_BkpCtrl.Anchor = AnchorStyles.Left | AnchorStyles.Right;
               }
           }
           catch { }
       }

       private void lbl_WaterMarkLocalBkpset_Click(object sender, EventArgs e)
       {
           try
           {
               // Clicking the watermark opens the tree view only when the set for the selected
               // backup type is not locked, the same rule the Backup Now handler uses for an empty
               // set.
               if (rdbOnlineBackup.Checked && isOnlineBkpSetLocked)
               {
                   return;
               }

               if (rdbLocalBackup.Checked && isLocalBkpSetLocked)
               {
                   return;
               }

               ShowLocalTreeView();
           }
           catch { }
       }

       private void pictVisCue_Click(object sender, EventArgs e)
       {
       }


       #endregion EVENT HANDLING METHODS CAUSED BY CHANGING OF UI'S STATE

      
       #region Events

       /// <summary>
       /// this function gets called when user clicks on the refresh button beside quota, for resfreshing the quota used
       /// </summary>
       /// <param name="sender">object</param>
       /// <param name="e">EventArgs</param>
       private void pic_RefreshSpace_Click(object sender, EventArgs e)
       {
           try
           {
               // Exceptions here are traced with the message only, while the Backup Now handler
               // traces the full exception.
               if (cr != null)
               {
                   cr.Invoke();
               }
           }
           catch (Exception ex)
           {
               objUtil.Write_Trace("LocalBackup.pic_RefreshSpace_Click: " + ex.Message);
           }
       }
       #region [btnRestore_Click]



        /// <summary>
        /// This events gets called when user clicks on the restore button
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnRestore_Click(object sender, EventArgs e)
       {
           // Uses the same stopped-service check as Backup Now. The second invocation runs only
           // when the service is running and something is attached, and it is passed null event
           // args.
           if (Util.IsServiceStopped())
           {
               if (this.co != null)
               {
                   this.co(this, new EventArgs());
               }
               return;
           }
           else if (this.cs != null)
           {
               this.cs(this, null);
           }
       }


       #endregion [btnRestore_Click]


       #endregion Events
       /// <summary>
       /// Connects the currently connected Wi-Fi network's storage and returns a Wi-Fi DriveDetails
       /// for it, or null on failure or cancel. The network is read fresh from WifiManager, and the
       /// share root is \\ followed by its gateway IP. Authentication first tries empty
       /// credentials. On a password or account-limit failure it retries once with the saved
       /// credentials, but only when the saved LocalPath equals the SSID, ignoring case. Otherwise
       /// it retries as "admin" with an empty password.
       /// </summary>
       private DriveDetails ConnectToWifi(WifiDetails wifidevice, DriveDetails drivedetails)
       {
           string wifi_path = string.Empty;
           WifiDetails _wifidetails = wifidevice;
                 
           _wifidetails = WifiManager.Instance.GetConnectedWifiDetails();
           if (_wifidetails == null)
               return null;
           wifi_path = string.Format(@"\\{0}", _wifidetails.GatewayIP);
           bool bFoundPath = false;
           bool bShowSelectFolderDialog = false;
           List<string> lstdevicelist = new List<string>();
           string deviceletter = string.Empty;
           string remotedirpath = string.Empty;
            string username = string.Empty;
           string pwd = string.Empty;
           MapDetails _mapdetails = objUtil.GetWifiDetails();
           ConnectionStatus authstatus = WifiManager.Instance.AuthenicateWifiDevice(wifi_path, username, pwd, out lstdevicelist);
           if (authstatus == ConnectionStatus.PasswordIncorrect || authstatus == ConnectionStatus.AccountLimitReached)
           {
               if (_mapdetails != null && _mapdetails.LocalPath.Equals(_wifidetails.SSID, StringComparison.InvariantCultureIgnoreCase))
               {
                   username = _mapdetails.UserName;
                    pwd = _mapdetails.Password;
               }
               else
               {
                   username = "admin";
               }
               authstatus = WifiManager.Instance.AuthenicateWifiDevice(wifi_path, username, pwd, out lstdevicelist);
           }
           // Success with shares tries to mount them. Success with no shares, or a credential
           // failure, sets bFoundPath so the login dialog opens. InvalidPath, NetworkUnReachable
           // and Failed each show a message and return null.
           switch (authstatus)
           {
               case ConnectionStatus.Success:
                   if (lstdevicelist.Count > 0)
                   {

                       // With one share, the last free drive letter is used; for example, free
                       // letters E, F and Z give "Z:". With several shares deviceletter stays
                       // empty for the mount calls, and the folder dialog supplies the letter
                       // later.
                       if (lstdevicelist.Count == 1)
                       {
                           List<char> ch = Util.GetFreeDriveLetters();
                           deviceletter = ch[ch.Count - 1] + ":";
                           remotedirpath = lstdevicelist[0];
                       }
                       foreach (string ipath in lstdevicelist)
                       {
                           bool bMapped = false;
                           // Each share gets a first mount attempt, a credential swap on failure,
                           // and then a second mount attempt in every case. A credential failure
                           // on the second attempt sends the user to the login dialog. Success or
                           // AlreadyMapped asks for a folder choice when several shares exist.
                           ConnectionStatus connectstatus = WifiManager.Instance.MountWifiDevice(deviceletter, ipath, username, pwd);
                           if (connectstatus == ConnectionStatus.PasswordIncorrect || connectstatus == ConnectionStatus.AccountLimitReached)
                           {
                               if (_mapdetails != null && _mapdetails.LocalPath.Equals(_wifidetails.SSID, StringComparison.InvariantCultureIgnoreCase))
                               {
                                   username = _mapdetails.UserName;
                                   pwd = _mapdetails.Password;                                  
                               }
                               else
                               {
                                   username = "admin";
                               }
                               
                           }
                           connectstatus = WifiManager.Instance.MountWifiDevice(deviceletter, ipath, username, pwd);
                           switch (connectstatus)
                           {
                               case ConnectionStatus.PasswordIncorrect:
                               case ConnectionStatus.AccountLimitReached:
                                   bFoundPath = true;
                                   bMapped = true;
                                   break;
                               case ConnectionStatus.Success:
                               case ConnectionStatus.AlreadyMapped:
                                   if (lstdevicelist.Count > 1)
                                   {
                                       bShowSelectFolderDialog = true;
                                   }
                                   bMapped = true;
                                   break;
                           }
                           // The loop stops at the first share whose second attempt gave a
                           // credential failure, success or AlreadyMapped. Any other result moves
                           // on to the next share.
                           if (bMapped)
                           {
                               break;
                           }
                       }
                   }
                   else
                   {
                       bFoundPath = true;
                   }
                   break;
               case ConnectionStatus.PasswordIncorrect:
               case ConnectionStatus.AccountLimitReached:
                   bFoundPath = true;
                   break;
               case ConnectionStatus.InvalidPath:
                   MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_NOT_A_STORAGE"));
                   return null;
               case ConnectionStatus.NetworkUnReachable:
                   MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CANNOT_ACCESS"));
                   return null;
               case ConnectionStatus.Failed:
                   MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CONNECT_ERROR"));
                   return null;
           }

           // The dialog opens with the credentials used last. OK replaces the drive letter, remote
           // path and credentials with the user's entries, and cancel returns null.
           if (bFoundPath || bShowSelectFolderDialog)
           {
               Forms.WifiLogin formfileselection = new Forms.WifiLogin(wifi_path, bShowSelectFolderDialog, lstdevicelist);
               formfileselection.UserName = username;
               formfileselection.Password = pwd;
               if (formfileselection.ShowDialog() == DialogResult.OK)
               {
                   deviceletter = formfileselection.MappedDrive;
                   remotedirpath = formfileselection.RemotePath;
                   username = formfileselection.UserName;
                   pwd = formfileselection.Password;
               }
               else
               {
                   return null;
               }
           }
           // The mapping is saved first with the drive letter as LocalPath. The same object is
           // then relabelled with the SSID and saved as Wi-Fi details, which is what the SSID
           // comparison above matches on the next connect.
           _mapdetails = new MapDetails();
           _mapdetails.Autenticate = 1;
           _mapdetails.LocalPath = deviceletter[0] + ":";
           _mapdetails.RemotePath = remotedirpath;
           _mapdetails.UserName = username;
           _mapdetails.Password = pwd;
           objUtil.SaveMapDriveDetails(_mapdetails);
           if (_wifidetails != null)
           {
               _mapdetails.LocalPath = _wifidetails.SSID;
               objUtil.SaveWifiDetails(_mapdetails);
           }
           // The display name is the given drive's name followed by the drive letter in brackets;
           // for example, "Storage" and "Z:" give "Storage [Z]".
           return new DriveDetails(string.Format("{0} [{1}]", drivedetails.DisplayName, deviceletter[0].ToString()), deviceletter, DriveConnectionType.Wifi);
       }
   }
}
