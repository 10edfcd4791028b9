/*
 * Lets the user edit a backup set's contents through a local tree dialog, and shows or hides and
 * fills the progress panel while a backup runs. ShowLocalTreeView opens LocalBackupForm with the
 * grid's current items. On OK it compares the selection with cstmdtgdBkpSetContent, moves network,
 * removable and UNC paths into a separate mapped-drive set, and writes the backup-set XML and
 * content through objUtil. UpdateLocalProgress picks which panel is visible, then passes each
 * update to UpdateBackupProgressBar or shows its event description. The two progress methods share
 * timer_BackupProgress, bPauseBackup, nPrgCnt and the bool kept in pic_ShowBkPrgs.Tag. The
 * schedule button makes sure the set exists in XML before raising LaunchSchedulerScreen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Backup.Properties;
using System.Data;
using System.Windows.Forms;
using Client.Utility;
using System.Threading;
using Microsoft.Win32;
using System.IO;
using Client.Forms;
using System.Linq;
using IDComponent;
using IDComponent.Utility;
using IDComponent.TCP;
using UserControls.Utility;

using UserControls;

namespace Backup.Controls
{
    /// <summary>
    /// Control which contains the list of files, folders and system components selected by user for backup purpose.
    /// It can be shown in two formats.
    /// 1. Control with progress bar: While according to configuration or on user trigger, backup starts this gets shown
    /// 2. Control with only list of files present: This is shown when backup/manual trigger is not running on device.
    /// </summary>
    public partial class BackupCntrl : UserControl
    {
        /// <summary>
        /// To show local tree view with its original contents, parsed with objects required for configuring it
        /// </summary>
        /// <returns></returns>
        private bool ShowLocalTreeView()
        {
            // Every exit from this block passes through finally, which resets
            // Util.isMappedDriveToBeShown and forces a collection. Any exception is logged and
            // turned into a false return.
            try
            {
                // The main form is looked up by its name among open forms. If it isn't open,
                // mainInstance is null, the drivesInfo access below throws, and the method returns
                // false.
                Main_UI mainInstance = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                List<string> driveNames = DriveInfo.GetDrives().Select(k => k.Name).ToList();
                List<string> existingDriveNames = mainInstance.drivesInfo.Keys.ToList();
                // The drive cache is rebuilt only when a current drive is missing from drivesInfo;
                // a drive that was unplugged does not trigger a rebuild. Example: GetDrives gives
                // C:\, D:\, E:\ and the cache holds C:\, D:\, so E:\ is left over and
                // CreateDrivesInfo runs.
                if (driveNames.Except(mainInstance.drivesInfo.Keys).ToList().Count > 0)
                {
                    mainInstance.CreateDrivesInfo();
                }
                // The scheduler variant asks the form to show mapped drives; finally clears this
                // flag again.
                if (BackupControlType == Util.BackupControlType.Scheduler)
                {
                    Util.isMappedDriveToBeShown = true;
                }
                LocalBackupForm FrmLocalBackup = new LocalBackupForm(BackupSetName, userName, mainInstance.drivesInfo);
                GlobalOperation objGlobalOperation = new GlobalOperation();
                // The shared CurrentBackupInformation instance is filled before the dialog opens,
                // so the form sees the set type, user and running state.
                CurrentBackupInformation.Instance.BackupsetType = backupsetType;
                CurrentBackupInformation.Instance.UserName = objGlobalOperation.sUsername;
                CurrentBackupInformation.Instance.IsOnlineBackupIsRunning = Main_UI.bBackupIsRunning;
                // The form gets a copy of the grid items. This lets the OK branch compare its
                // selection with the grid as it was before editing.
                FrmLocalBackup.SelectedFiles = new ExtendedList<string>(cstmdtgdBkpSetContent.Items.ToList());
                List<string> lstOnlineContent = new List<string>();
                // Name of the mapped-drive set: mapDriveBkset, then "Online_", then the stripped
                // profile name. It is read here and rewritten further down.
                string bkset = mapDriveBkset + @"Online_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);
                // Only the default control preloads the previously saved mapped-drive items into
                // the form's tree.
                if (BackupControlType == Util.BackupControlType.Default)
                {
                    objUtil.ReadBackupSetContent(bkset, objGlobalOperation.sUsername, ref lstOnlineContent);
                    if (lstOnlineContent.Count > 0)
                    {
                        FrmLocalBackup.customTreeView1_MappedDriveItemsAdded(lstOnlineContent);
                    }
                }

                // Changes are applied only on OK; any other result clears the selection and
                // returns false.
                if (FrmLocalBackup.ShowDialog() == DialogResult.OK)
                {
                    // && binds tighter than ||, so this is (Set and online backup running) or a
                    // scheduled backup running. A running scheduled backup enters this branch
                    // whatever the set type.
                    if (backupsetType == BackupSetType.Set && Main_UI.bBackupIsRunning || Main_UI.IsSchBackupRunning)
                    {
                        // Items picked in the form but not in the grid, and grid items the user
                        // deselected.
                        List<string> newlysel = FrmLocalBackup.SelectedFiles.Except(cstmdtgdBkpSetContent.Items).ToList();
                        List<string> removeditems = cstmdtgdBkpSetContent.Items.Except(FrmLocalBackup.SelectedFiles).ToList();
                        List<string> ntwkDrives = DriveInfo.GetDrives().Where(drive => drive.DriveType == DriveType.Network).Select(drive => drive.Name).ToList();
                        List<string> removableDrives = mainInstance.drivesInfo.Where(drive => drive.Value == System.IO.DriveType.Removable).Select(drive => drive.Key).ToList();
                        List<string> lstRemoveDrv = new List<string>();
                        lstRemoveDrv.AddRange(removableDrives);
                        lstRemoveDrv.AddRange(ntwkDrives);

                        // Each new path is cut to its first three characters, i.e. a drive root
                        // such as "C:\". A path shorter than three characters throws here and ends
                        // in the catch.
                        newlysel = newlysel.Select(item => item.Substring(0, 3)).Distinct().ToList();

                        //Search if the newly selected files has drive names that is not present in Drive list.
                        if (newlysel.Count > 0)
                        {
                            // Leads to the restart prompt when a new root is neither removable nor
                            // network, or when anything was removed. Example: newlysel ["C:\"] and
                            // lstRemoveDrv ["E:\", "Z:\"] leave C:\, so the prompt path is taken.
                            if (newlysel.Except(lstRemoveDrv).ToList().Count > 0 || removeditems.Count > 0)
                            {
                                string sIsSchClntON = string.Empty;
                                // BACKUPTYPE is read from the user's server ini profile to tell
                                // network backups apart.
                                objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\" + userName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "BACKUPTYPE", ref sIsSchClntON);

                                // The prompt only appears on a dedup server when the backup type
                                // is neither NETWORK_INT nor NETWORK_SCH.
                                if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer && sIsSchClntON != "NETWORK_INT" && sIsSchClntON != "NETWORK_SCH")
                                {
                                    objUtil.Write_Trace("Backupset content is changed during the Backup");
                                    // Answering No returns false before anything is saved. Yes
                                    // sends a restart command and then continues with the save
                                    // below.
                                    if (MessageBoxForm.Show("Backupset content is changed during ongoing backup operation. Do you like to restart backup with existing change?", "", MessageBoxFormButtons.YesNo) == DialogResult.No)
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        string[] xmlParams = new string[] { userName, "backup" };
                                        // The string[] is passed as the params object[], so its
                                        // two entries fill {0} and {1}. Example: user "u1" gives
                                        // <item username="u1" optype="backup"/>.
                                        string requestType = string.Format("<item username=\"{0}\" optype=\"{1}\"/>", xmlParams);
                                        // The restart request goes to MAINUI over the TCP wrapper,
                                        // tagged with this process id and the set name.
                                        TCPClientWrapper.Instance.SendMessage(new ApplicationCommand("MAINUI", ApplicationCommands.RestartLocalBackup, requestType, Process.GetCurrentProcess().Id, BackupSetName));
                                    }
                                }

                            }
                        }
                    }
                    // Stays true unless the default control's network selection matches what was
                    // loaded before.
                    bool bLoadOldForm = true;

                    List<string> ntwkdriveslst = new List<string>();
                    List<string> lstBkSetContent = new List<string>();
                    List<string> lstLocalBkSet = new List<string>();
                    List<string> lstMappedBkSet = new List<string>();
                    /*Read Default machine Backupset only if the selection if for Network and when the local drive item removed is
                     The removed item is with Network drive then retain removed item in machine online content.
                     To get the default for network driver we will concat the selected mapped with km default list.*/
                    bool bIsMappedBkset = false;
                    List<string> removedItems;
                    {
                        // For the default control, removals are measured against the grid plus the
                        // saved MappedDriveBackupSet_Online_ content. Deselecting a mapped item
                        // therefore counts as a removal too.
                        if (BackupControlType == Util.BackupControlType.Default)
                        {
                            List<string> lstMachineContent = new List<string>();
                            lstMachineContent.AddRange(cstmdtgdBkpSetContent.Items.ToList());

                            objUtil.ReadBackupSetContent("MappedDriveBackupSet_Online_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename), objGlobalOperation.sUsername, ref lstBkSetContent);
                            lstMachineContent.AddRange(lstBkSetContent);
                            removedItems = lstMachineContent.Except(FrmLocalBackup.SelectedFiles).ToList();
                        }
                        else
                        {
                            removedItems = cstmdtgdBkpSetContent.Items.Except(FrmLocalBackup.SelectedFiles).ToList();
                        }

                        #region Support mapped drive
                        // Remove item from local tree
                        if (removedItems.Count() > 0)
                        {
                            // Removing rows from the grid starts work whose end is signalled
                            // through bIsRemoveCompleted.
                            cstmdtgdBkpSetContent.Items.RemoveRange(removedItems.ToList());

                            /* The newly added code is used to remove changes been observed in Machine level
                            because of this changes were not reflected in machine content.
                            So adding this to make sure backupset content being updated. */
                            while (!bIsRemoveCompleted)
                            {
                                // Messages are pumped every 10 ms. The loop ends only once code
                                // running during DoEvents sets bIsRemoveCompleted.
                                Thread.Sleep(10);
                                Application.DoEvents();
                            }
                            // The flag is cleared so the next removal waits again.
                            bIsRemoveCompleted = false;
                        }
                        // newlyadded is lazy: each ToList re-runs the Except against the grid as
                        // it stands at that moment.
                        var newlyadded = FrmLocalBackup.SelectedFiles.Except(cstmdtgdBkpSetContent.Items);
                        // When nothing was added or removed, the selection is dropped and true is
                        // returned without writing any file.
                        if (newlyadded.ToList().Count == 0 && removedItems.ToList().Count == 0)
                        {
                            FrmLocalBackup.SelectedFiles.Clear();
                            FrmLocalBackup.SelectedFiles = null;
                            return true;
                        }
                        // Every control type except MappedDrive splits the new items into local
                        // and mapped parts. The MappedDrive control just appends them to the grid.
                        if (BackupControlType != Util.BackupControlType.MappedDrive)
                        {
                            lstLocalBkSet = newlyadded.ToList();

                            if (BackupControlType == Util.BackupControlType.Scheduler)
                            {
                                // The scheduler variant also puts the whole grid into
                                // lstLocalBkSet, so the saved set holds every item and not only
                                // the new ones.
                                lstLocalBkSet.AddRange(cstmdtgdBkpSetContent.Items.ToList());
                            }

                            ntwkdriveslst = DriveInfo.GetDrives().Where(drive => drive.DriveType == DriveType.Network).Select(drive => drive.Name).ToList();
                            List<string> removabledriveslist = new List<string>();
                            removabledriveslist = mainInstance.drivesInfo.Where(drive => drive.Value == DriveType.Removable).Select(drive => drive.Key).ToList();
                            List<string> ntwkItemlist = new List<string>();
                            List<string> availableRemovableDriveItemslist = new List<string>();
                            foreach (string nDrive in ntwkdriveslst)
                            {
                                // The inner Any ignores y, so this keeps the items that start with
                                // the current network root. Example: nDrive "Z:\" keeps "Z:\docs"
                                // and drops "C:\docs".
                                var items = lstLocalBkSet.Where(x => ntwkdriveslst.Any(y => x.StartsWith(nDrive)));
                                if (items != null)
                                {
                                    ntwkItemlist.AddRange(items);
                                }
                            }

                            foreach (string nDrive in removabledriveslist)
                            {
                                // Same filter as above, for the removable drive roots held in
                                // drivesInfo.
                                var items = lstLocalBkSet.Where(x => removabledriveslist.Any(y => x.StartsWith(nDrive)));
                                if (items != null)
                                {
                                    availableRemovableDriveItemslist.AddRange(items);
                                }
                            }

                            // Paths beginning with \\ are UNC shares and are handled as network
                            // items.
                            var unMappeditems = lstLocalBkSet.Where(item => item.StartsWith("\\\\")).ToList();

                            if (unMappeditems.Count > 0) { ntwkItemlist.AddRange(unMappeditems); }

                            // The host is told whether any mapped items exist before they are
                            // stripped from the local selection.
                            if (ntwkItemlist.Count > 0 || availableRemovableDriveItemslist.Count > 0)
                            {
                                if (setMappedBcksetExists != null)
                                {
                                    setMappedBcksetExists.Invoke(true);
                                }

                                // Mapped items are taken out of both the form's selection and
                                // lstLocalBkSet, so they are not saved in the local set.
                                if (ntwkItemlist.Count > 0) { FrmLocalBackup.SelectedFiles.RemoveRange(ntwkItemlist); }
                                if (availableRemovableDriveItemslist.Count > 0) { FrmLocalBackup.SelectedFiles.RemoveRange(availableRemovableDriveItemslist); }
                                foreach (string item in ntwkItemlist) { lstLocalBkSet.Remove(item); }
                                foreach (string item in availableRemovableDriveItemslist) { lstLocalBkSet.Remove(item); }
                            }
                            else
                            {
                                if (setMappedBcksetExists != null)
                                {
                                    setMappedBcksetExists.Invoke(false);
                                }
                            }

                            // Items already stored in the saved mapped set are also dropped from
                            // lstLocalBkSet.
                            objUtil.ReadBackupSetContent("MappedDriveBackupSet_Online_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename), objGlobalOperation.sUsername, ref lstMappedBkSet);
                            foreach (string item in lstMappedBkSet)
                            {
                                if (lstLocalBkSet.Contains(item)) { lstLocalBkSet.Remove(item); }
                            }

                            // The mapped set is registered as a Machine set. Its content is then
                            // written as this round's network, removable and UNC items joined by
                            // CRLF.
                            objUtil.WriteBackupSetXML(bkset, objGlobalOperation.sUsername, BackupSetType.Machine);
                            List<string> removedMappedItems = new List<string>();
                            removedMappedItems.AddRange(ntwkItemlist);
                            removedMappedItems.AddRange(availableRemovableDriveItemslist);
                            // write contents to file for mapped drives.
                            objUtil.WriteBackupSetContent(bkset, objGlobalOperation.sUsername, string.Join("\r\n", removedMappedItems.ToArray()));
                            // Skips the reload when, for the default control, the network items
                            // equal the preloaded online content as sets and no removable items
                            // exist. Example: both are ["Z:\a"], so both Excepts are empty and
                            // bLoadOldForm becomes false.
                            if (BackupControlType == Util.BackupControlType.Default && lstOnlineContent.Except(ntwkItemlist).ToList().Count == 0 && ntwkItemlist.Except(lstOnlineContent).ToList().Count == 0 && availableRemovableDriveItemslist.Count == 0)
                            {
                                bLoadOldForm = false;
                            }
                            if (bLoadOldForm)
                            {
                                // To load backup controls
                                if (ntwkItemlist.Count > 0 || availableRemovableDriveItemslist.Count > 0)
                                {
                                    if (LoadBackupControls != null)
                                    {
                                        LoadBackupControls.Invoke(Util.BackupControlAlign.OnlyOneControl);
                                        if (ReloadNetworkBackupset != null)
                                        {
                                            ReloadNetworkBackupset.Invoke();
                                        }
                                        else
                                        {
                                            ReloadBackupSet();
                                        }
                                    }
                                }
                            }
                            // With no mapped items at all, the layout returns to full.
                            if (ntwkItemlist.Count == 0 && availableRemovableDriveItemslist.Count == 0)
                            {
                                if (LoadBackupControls != null)
                                {
                                    LoadBackupControls.Invoke(Util.BackupControlAlign.Full);
                                }
                            }
                        }
                        else
                        {
                            // The MappedDrive control adds the new items straight to its grid;
                            // ToList runs the Except before the grid changes.
                            cstmdtgdBkpSetContent.Items.AddRange(newlyadded.ToList());
                        }

                        // Both the list and lstLocalBkSet are joined with CRLF into one saved set.
                        // Items of lstLocalBkSet already in the list are not added again.
                        List<string> finalized = new List<string>();
                        finalized.AddRange(cstmdtgdBkpSetContent.Items);
                        finalized.AddRange(lstLocalBkSet.Except(cstmdtgdBkpSetContent.Items).ToList());
                        // The XML entry for this control's set is written first, then its content.
                        objUtil.WriteBackupSetXML(backupSetName, objGlobalOperation.sUsername, backupsetType);
                        objUtil.WriteBackupSetContent(backupSetName, objGlobalOperation.sUsername, string.Join("\r\n", finalized));

                        string strDefbkSet = "Default BackupSet_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);
                        string strMappedbkSet = "MappedDriveBackupSet_Online_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);

                        objUtil.ReadBackupSetContent(strDefbkSet, userName, ref lstBkSetContent);
                        objUtil.ReadBackupSetContent(strMappedbkSet, userName, ref lstMappedBkSet);
                        // Default-set entries whose path contains any current network root.
                        // Example: "Z:\" matches "Z:\x".
                        List<string> mappedContent = lstBkSetContent.Where(path => ntwkdriveslst.Any(n => path.Contains(n))).ToList();
                        /*Write Default machine Backupset only if the selection if for Network and when the local drive item removed is
                        The removed item is with Network drive then retain removed item in machine online content.
                        To get the default for network driver we will concat the selected mapped with km default list. */
                        if (mappedContent.Count > 0)
                        {
                            // Network entries are moved out of the default set and merged with the
                            // stored mapped set. Both files are rewritten, and the grid is
                            // reloaded with what remains of the default set.
                            lstBkSetContent = lstBkSetContent.Except(mappedContent).ToList();
                            mappedContent.AddRange(lstMappedBkSet);
                            objUtil.WriteBackupSetXML(strMappedbkSet, userName, BackupSetType.Machine);
                            objUtil.WriteBackupSetContent(strMappedbkSet, userName, string.Join("\r\n", mappedContent.ToArray()));
                            objUtil.WriteBackupSetContent(strDefbkSet, userName, string.Join("\r\n", lstBkSetContent.ToArray()));
                            cstmdtgdBkpSetContent.Items.Clear();
                            cstmdtgdBkpSetContent.Items.AddRange(lstBkSetContent);
                            bIsMappedBkset = true;
                            LoadBackupControls(Util.BackupControlAlign.OnlyOneControl);
                            if (ReloadNetworkBackupset != null)
                            {
                                ReloadNetworkBackupset.Invoke();
                            }
                            else
                            {
                                ReloadBackupSet();
                            }
                        }

                        // The form's selection is emptied and released on every OK path that
                        // reaches here.
                        FrmLocalBackup.SelectedFiles.Clear();
                        FrmLocalBackup.SelectedFiles = null;
                        // When no move into the mapped set happened, local items not yet in the
                        // grid are appended to it.
                        if (!bIsMappedBkset)
                        {
                            //restore removed local item from machine content	
                            cstmdtgdBkpSetContent.Items.AddRange(lstLocalBkSet.Except(cstmdtgdBkpSetContent.Items).ToList());
                        }
                        #endregion

                    }
                    return true;
                }
                else
                {
                    // Cancel path: the seeded selection is released and nothing is written.
                    FrmLocalBackup.SelectedFiles.Clear();
                    FrmLocalBackup.SelectedFiles = null;
                    return false;// not to do anything, if the user has not pressed on OK button of the form
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("ShowLocalTreeView: " + ex.ToString());
                return false;
            }
            finally
            {
                Util.isMappedDriveToBeShown = false;
                // A full collection is forced after every dialog, whatever the outcome.
                GC.Collect();
            }
        }
        /// <summary>
        /// To show hide the backup progress for the recently triggered backup
        /// </summary>
        /// <param name="bShowProgress"></param>
        public void ShowBackupProgress(bool bShowProgress)
        {
            try
            {
                // Invoke marshals the call to the UI thread and blocks until it finishes there.
                if (InvokeRequired)
                {
                    Invoke(new ShowBackupProgressDelegate(ShowBackupProgress), bShowProgress);
                }
                else
                {
                    if (bShowProgress)
                    {
                        pnl_BkpProgress_BkpCtrl.Show();
                        // Both the buttons and the details panel are hidden while progress is
                        // shown.
                        pnlBackupButtons.Visible=pnl_BackupDetails.Visible = false;
                        strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_PREP_FILE_LIST");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_PREP_FILE_LIST") : strResourceValue;
                        // strFileName is set to the localized "preparing file list" text and the
                        // previous progress text is cleared.
                        strFileName = strResourceValue;
                        strPregressText = string.Empty;                    
                    }
                    else
                    {
                        // Hiding the progress brings back the buttons and content and resets the
                        // expanded state.
                        pnl_BkpProgress_BkpCtrl.Hide();
                        pnlBackupButtons.Show();
                        pnl_BackupContent.Show();
                        bPrgsExpanded = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("ShowBackupProgress: " + ex.ToString());
            }
        }

        /// <summary>
        /// To update the backup progress values for bacup in progress value
        /// </summary>
        public void UpdateLocalProgress(AttributeDetails attribs)
        {
            GlobalOperation objGlobalOperation = new GlobalOperation();
            try
            {
                // The progress panel is shown only when the picture's Tag holds a boxed true; any
                // other Tag shows the buttons.
                if (pic_ShowBkPrgs.Tag != null && pic_ShowBkPrgs.Tag is bool && (bool)pic_ShowBkPrgs.Tag)
                {
                    pnl_BkpProgress_BkpCtrl.Visible = true;
                    pnlBackupButtons.Visible = pnl_BackupDetails.Visible = false;

                    // Set names are compared trimmed and lower-cased. The plain system set name
                    // labels an online machine backup, and the name followed by "[Local]" labels a
                    // local one. "1" in the incremental flag adds the [Incremental] suffix.
                    if (attribs.fBackUpsetName.Trim().ToLower() == IDComponent.Utility.Constants.SYSTEM_BKPSET.Trim().ToLower())
                    {
                        lblSystemBackupProgress.Text = "[Machine Backup - Online]" + ((attribs.IsEntireMachineBackupIncremental == "1") ? " [Incremental]" : "");
                        lblSystemBackupProgress.Visible = true;
                    }
                    else if (attribs.fBackUpsetName.Trim().ToLower() == (IDComponent.Utility.Constants.SYSTEM_BKPSET + "[Local]").Trim().ToLower())
                    {
                        lblSystemBackupProgress.Text = "[Machine Backup - Local]" + ((attribs.IsEntireMachineBackupIncremental == "1") ? " [Incremental]" : "");
                        lblSystemBackupProgress.Visible = true;
                    }
                    else
                    {
                        lblSystemBackupProgress.Text = string.Empty;
                        lblSystemBackupProgress.Visible = false;
                    }
                }
                else
                {
                    pnlBackupButtons.Visible = true;
                    pnl_BkpProgress_BkpCtrl.Visible = false;
                }
                // While paused, the button shows the resume icon.
                if (bPauseBackup)
                {
                    pic_PauseResume.Image = Backup.Properties.Resources.ide_main_ico_resume;
                }

                // When the panel is still hidden and the local backup is not done, progress
                // visibility is reapplied from the Tag. The pause state is then reloaded from
                // PAUSEBACKUP in the user's profile.
                if (!pnl_BkpProgress_BkpCtrl.Visible && !IsLocalBackupCompleted)
                {
                    if (objUtil == null)
                        objUtil = new Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);

                    string strValue = "";
                    // The cast requires Tag to be a bool; any other value throws, and the catch
                    // below rethrows it.
                    ShowBackupProgress((bool)pic_ShowBkPrgs.Tag);
                    objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\" + objGlobalOperation.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PAUSEBACKUP", ref strValue);

                    if (strValue == "1")
                    {
                        bPauseBackup = true;
                        pic_PauseResume.Image = Backup.Properties.Resources.ide_main_ico_resume;
                    }
                }
                // An update without a description carries numeric progress. One with a description
                // is an event message and hides the counters.
                if (attribs.fDesc == "" || attribs.fDesc == null)
                {
                    // The bar is refreshed only when nPrgCnt is a multiple of 10, and the counter
                    // is then reset to 0.
                    if (nPrgCnt % 10 == 0)
                    {
                        UpdateBackupProgressBar(attribs);
                        nPrgCnt = 0;
                    }
                    pic_PauseResume.Visible = true;
                }
                else
                {
                    lblTimeElapsed.Visible = lblTimeElapsedVal.Visible = false;
                    lblTimeLeft.Visible = lblTimeLeftVal.Visible = false;
                    lblBackupeUpFiles.Visible = lblRemainingFiles.Visible = false;

                    // fDesc is used as a localization key; when no translation exists, the raw
                    // text is shown.
                    string bkpEvent = UserControls.Utility.LocalizationUtility.GetLocalizationString(attribs.fDesc);
                    if (string.IsNullOrEmpty(bkpEvent)) { bkpEvent = attribs.fDesc; }
                    lblFilePathName.Text = bkpEvent;
                    // The running timer marks that an event message is on screen; the next numeric
                    // update resets the bar and stops it.
                    timer_BackupProgress.Enabled = true;
                    pic_PauseResume.Visible = false;
                    lblBkpProgressPerc_BkpCtrl.Visible = false;
                }
            }
            catch
            {
                // The bare throw rethrows with the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Raised with the new percentage text and true, or with " " and false when no percentage
        /// is known.
        /// </summary>
        public event EventHandler<Util.ProgressStateEventArgs> UpdatePrgrsPercentage;
        /// <summary>
        /// To update progress bar with new progress values
        /// </summary>
        /// <param name="attribs"></param>
        private void UpdateBackupProgressBar(AttributeDetails attribs)
        {
            try
            {
                // The first numeric update after an event message restarts the bar at 0 and stops
                // the timer.
                if (timer_BackupProgress.Enabled)
                {
                    prgsbar_LocalBackup.Value = 0;
                    timer_BackupProgress.Enabled = false;
                    lblTimeElapsed.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_TIME_ELAPSED");
                }
                if (!string.IsNullOrEmpty(attribs.fName))
                {
                    // File name and formatted size are combined, then shaped by FormatFileName for
                    // the file type.
                    string strDataFormat = FormatFileName(attribs.fName + "    [" + FormatSize(attribs.fSize) + "]", attribs.fType);
                    lblFilePathName.Text = strDataFormat;
                }
                if (!string.IsNullOrEmpty(attribs.fTotpercentage))
                {
                    lblBkpProgressPerc_BkpCtrl.Visible = true;
                    // Listeners are notified only when the percentage text changes. Example: "42"
                    // against a label showing "41%" updates the label and raises the event.
                    if ((attribs.fTotpercentage + "%") != lblBkpProgressPerc_BkpCtrl.Text)
                    {
                        lblBkpProgressPerc_BkpCtrl.Text = attribs.fTotpercentage + "%";
                        if (UpdatePrgrsPercentage != null)
                        {
                            UpdatePrgrsPercentage(this, new Util.ProgressStateEventArgs(lblBkpProgressPerc_BkpCtrl.Text, true));
                        }
                    }
                    // The percentage is parsed as a double and truncated, so "42.7" sets the bar
                    // to 42. A value outside the bar's range throws, and the empty catch skips the
                    // rest of this update.
                    prgsbar_LocalBackup.Value = ((int)Convert.ToDouble(attribs.fTotpercentage));
                }
                else
                {
                    lblBkpProgressPerc_BkpCtrl.Visible = false;
                    if (UpdatePrgrsPercentage != null)
                    {
                        UpdatePrgrsPercentage(this, new Util.ProgressStateEventArgs(" ", false));
                    }
                }
                // Elapsed time is shown only together with time left. When time left is missing,
                // only the time-left labels are hidden.
                if (!string.IsNullOrEmpty(attribs.fTotleft))
                {
                    lblTimeLeft.Visible = lblTimeLeftVal.Visible = true;
                    lblTimeLeftVal.Text = attribs.fTotleft;
                    lblTimeElapsed.Visible = lblTimeElapsedVal.Visible = true;
                    lblTimeElapsedVal.Text = attribs.fTotelapse;
                }
                else
                {
                    lblTimeLeft.Visible = lblTimeLeftVal.Visible = false;
                }
                if (BackupControlType == Util.BackupControlType.Default)
                {
                    // Remaining bytes are fTottrfrate minus fCumSize; example 1000 − 400 = 600,
                    // shown through FormatSize.
                    Int64 remainingFilesSize = Convert.ToInt64(attribs.fTottrfrate) - Convert.ToInt64(attribs.fCumSize);
                    lblBackupeUpFiles.Visible = lblRemainingFiles.Visible = true;
                    lblBackupeUpFiles.Text = "Completed Files: " + Convert.ToString(attribs.fBackedupFilesCount) + " (" + FormatSize(attribs.fCumSize) + ")";
                    // Math.Abs makes a negative remaining count display as positive.
                    lblRemainingFiles.Text = "Remaining Files: " + Convert.ToString(Math.Abs(attribs.fRemainingFilesCount)) + " (" + FormatSize(Convert.ToString(remainingFilesSize)) + ")";

                }

                // The "out of" text is looked up once and cached in the field.
                if (string.IsNullOrEmpty(strOutofResourceValue))
                {
                    strOutofResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_OUTOF");
                    strOutofResourceValue = string.IsNullOrEmpty(strOutofResourceValue) ? UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_OUTOF") : strOutofResourceValue;
                }
            }
            catch
            {

            }
        }
        private void cstbtnScheduleBackup_Click(object sender, EventArgs e)
        {
            GlobalOperation objGlobalOperation = new GlobalOperation();
            try
            {
                List<string> exists = new List<string>();
                // APP_ID "4" reads the backup sets filtered by the current profile name; other IDs
                // read them by user and type only.
                if (APP_ID != "4")
                {
                    objUtil.ReadXMLBackupset(objGlobalOperation.sUsername, ref exists, (int)backupsetType);
                }
                else
                {
                    objUtil.ReadXMLBackupsetWithProfile(objGlobalOperation.sUsername, ref exists, (int)backupsetType, Util.StripSpecialChars(Util.GetCurrentProfilename()));
                }
                // The set's XML entry is written only when no existing name matches exactly
                // (case-sensitive).
                if (!exists.Any(k => { return k.Equals(backupSetName); }))
                {
                    objUtil.WriteBackupSetXML(backupSetName, objGlobalOperation.sUsername, backupsetType);
                }
                // The scheduler screen is opened for this set only if a handler is attached; any
                // exception in this handler is swallowed.
                if (LaunchSchedulerScreen != null)
                {
                    LaunchSchedulerScreen(backupSetName);
                }
            }
            catch
            {

            }
        }
    }
}
