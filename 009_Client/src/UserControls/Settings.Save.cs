/*
 * Persists the settings control's edited values and keeps a baseline that the close-time dirty
 * check compares against. SaveSettings writes the in-memory BriveDorIniValues and
 * BriveDorServerIniValues dictionaries to their INI files. It then writes the open-file path,
 * machine name, multi-profile flag, bandwidth and auto-pause sliders, exclude lists and CPU
 * throttle, and sends server messages. After each write the saved value is copied into
 * BriveDorSettingsInitValues, so anything that needs the old value must read it before those
 * copies. Exclude rules live in two list views; IsExcludeListChanged compares them with previously
 * loaded dictionaries, and SaveExcludes rewrites four text files from them. The remaining methods
 * validate the encryption key, pick a temp folder on a fixed drive, add full-path exclude files,
 * and clamp two spinners before passing their values to AddToBriveDorServerIniDict.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Client;
using Client.Forms;
using AdvanceBackup;
using Client.Utility;
using IDComponent;
using IDComponent.AdvanceBackup;
using IDComponent.BackupRestore;
using IDComponent.MFTEnumeration;
using IDComponent.Utility;
using IDComponent.TCP;
using UserControls.Utility;

#pragma warning disable 169, 1591

namespace UserControls
{
    public partial class Settings : UserControl
    {
        /// <summary>
        /// Returns false when the encryption key fails validation or when any exception reaches the
        /// outer catch. Values written before the failure are not rolled back. If the user declines
        /// the backup-restart prompt, only the exclude save is skipped and the method still returns
        /// true.
        /// </summary>
        public bool SaveSettings()
        {
            try
            {
                // Read before any write updates the baseline, so the dedup block and isMCname
                // further down can tell whether this save changed the machine name.
                string sOldMpc = BriveDorSettingsInitValues["MPCNAME"];

                // With encryption enabled, an invalid key stops the save before anything is
                // written. ValidateEncKey has already shown the reason to the user.
                if (chkEncryption.Checked && !SaveRSyncEncKey())
                {
                    return false;
                }

                // The message carries the new value taken from BriveDorIniValues, together with
                // this user and profile.
                if (IsValueChanged(false, "ISNETWORKRESOURCEOPTIMISED"))
                {
                    TCPClientWrapper.Instance.SendMessage(new LSOstatusChangedCommand(g_strUserName, GlobalOp.sprofilename, BriveDorIniValues["ISNETWORKRESOURCEOPTIMISED"]));
                }

                // The change is detected here, before the loop copies current values into
                // BriveDorSettingsInitValues. After that copy the two dictionaries would always
                // match.
                bool CPUThrottleUpdated = false;
                // ContainsKey guards only BriveDorIniValues. The indexer on
                // BriveDorSettingsInitValues throws if that key was never loaded, and the outer
                // catch then fails the whole save.
                if (BriveDorIniValues.ContainsKey("CPUTHROTTLE") && BriveDorIniValues["CPUTHROTTLE"] !=
                    BriveDorSettingsInitValues["CPUTHROTTLE"])
                {
                    CPUThrottleUpdated = true;
                }

                // Each pair is written to the INI in the shared IBCOMMON folder. The baseline is
                // updated only for keys it already holds, so keys that were absent when the
                // baseline was loaded are written but never dirty-checked.
                foreach (KeyValuePair<string, string> kvp in BriveDorIniValues)
                {
                    this.objUtil.WriteUserProfile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, kvp.Key, kvp.Value);

                    //Update the Dictionary containing values read from BRIVEDOR.INI for dirty check 
                    //during close
                    if (BriveDorSettingsInitValues.ContainsKey(kvp.Key))
                    {
                        BriveDorSettingsInitValues[kvp.Key] = kvp.Value;
                    }
                }

                // Same pattern as the loop above, but this INI sits in the per-user subfolder
                // named by g_strUserName.
                foreach (KeyValuePair<string, string> kvp in BriveDorServerIniValues)
                {
                    this.objUtil.WriteUserProfile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\" + g_strUserName + "\\", Util.IBWINSERVERINI, Util.ELMERAIDRIVE, kvp.Key, kvp.Value);

                    //Update the Dictionary containing values read from BriveDorServer.INI for dirty check 
                    //during close
                    if (BriveDorSettingsInitValues.ContainsKey(kvp.Key))
                    {
                        BriveDorSettingsInitValues[kvp.Key] = kvp.Value;
                    }
                }

                /* if mirroing reload changes enable cdp details */
                EnableDisableCDP((this.cmbMirrRel.SelectedIndex == 0) ? false : true, g_strUserName);
                // The folder comes from the UserName value read from the INI, not from
                // g_strUserName. The file receives the text after StripNull, while the baseline
                // below keeps the raw text box contents.
                string strUserName = string.Empty;
                this.objUtil.ReadUserProfile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", ref strUserName);
                this.objUtil.WriteFile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\" + strUserName + "\\", Util.OPENFILEPATH, Util.StripNull(txtVSStemppath.Text, false), System.Text.Encoding.Unicode);
                BriveDorSettingsInitValues["OPENFILEPATH"] = txtVSStemppath.Text;
                /* update mpcname on server only if it is different from predefined name */
                string strMPCName = txtMPCName.Text.Trim(new char[] { '/' }).Trim().ToUpper();
                // Example: "/ pc1 /" trims to " pc1 ", then to "pc1", then becomes "PC1". An empty
                // box, or one holding only slashes and spaces, falls back to the upper-cased
                // machine name.
                if (strMPCName == "")
                    strMPCName = Environment.MachineName.ToUpper();
                // The editable branch sends the upper-cased name through SetCompName and
                // UpdateNickName. The other branch writes the raw text to the BACKUP_LOCATION file
                // in the user folder. Both branches store text trimmed only of spaces in the
                // baseline, and that form is what is compared with sOldMpc.
                if (IsMPCEditable)
                {
                    this.objUtil.SetCompName(g_strUserName, strMPCName, false);
                    TCPClientWrapper.Instance.SendMessage(new UpdateNickName(g_strUserName, strMPCName, string.Empty));
                    BriveDorSettingsInitValues["MPCNAME"] = txtMPCName.Text.Trim();
                }
                else
                {
                    this.objUtil.WriteFile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\" + g_strUserName + "\\", Util.BACKUP_LOCATION, txtMPCName.Text, System.Text.Encoding.Unicode);
                    BriveDorSettingsInitValues["MPCNAME"] = txtMPCName.Text.Trim();
                }

                // Only the baseline is updated for MultiProfile here; the setting itself is
                // expressed through the SingleProfile listing below.
                BriveDorSettingsInitValues["MultiProfile"] = chkMultiProfile.Checked ? "1" : "0";

                //IN SupportLogout.cs processlogout function will get called for 
                //all profiles except the last one. So we  need to know how many 
                //profiles are logged in only for the last profile
                if (chkMultiProfile.Checked)
                {
                    // The profile name has special characters stripped before use. The
                    // SingleProfile flag passed is false when multi-profile is checked and true
                    // otherwise.
                    this.objUtil.SetRestLdbIniUploadListing("SingleProfile",
                        Util.StripSpecialChars(Util.GetCurrentProfilename()), false);
                }
                else
                {
                    this.objUtil.SetRestLdbIniUploadListing("SingleProfile",
                        Util.StripSpecialChars(Util.GetCurrentProfilename()), true);
                }

                SaveMapDriveDetails();

                // bLockSyncWrite is set for the duration of WriteSyncBandwidth, so a call that
                // arrives while the flag is set skips the write. The write happens only when
                // IDRIVEAPPLICATION is 1.
                if (IDRIVEAPPLICATION == 1 && (!bLockSyncWrite))
                {
                    bLockSyncWrite = true;

                    WriteSyncBandwidth();

                    bLockSyncWrite = false;
                }

                // strUserName is read again here; it is the user name used by the dedup,
                // backup-running and remote-settings steps below.
                strUserName = string.Empty;
                this.objUtil.ReadUserProfile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                    Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", ref strUserName);

                // Stored as "1" or "0" whatever the slider values are.
                this.objUtil.WriteUserProfile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                    Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "AUTOPAUSECHECK", (this.chkbandwidth.Checked ? "1" : "0"));

                // The checkbox decides where the bandwidth slider goes. When checked, both sliders
                // go under AUTOPAUSE as PCNOTINUSE and BANDWIDTHPAUSE. When unchecked, the
                // bandwidth slider goes to BANDWIDTH under Util.ELMERAIDRIVE and the pause slider
                // is not written.
                if (this.chkbandwidth.Checked)
                {
                    this.objUtil.WriteUserProfile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                        Util.IBWINIDRIVEINI, "AUTOPAUSE",
                        "PCNOTINUSE",
                        string.Format("{0}", this.Sliderpause.Value));
                    BriveDorSettingsInitValues["PCNOTINUSE"] = Sliderpause.Value.ToString();

                    this.objUtil.WriteUserProfile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                    Util.IBWINIDRIVEINI, "AUTOPAUSE",
                    "BANDWIDTHPAUSE",
                    string.Format("{0}", this.sliderBandwidth.Value));
                    BriveDorSettingsInitValues["BANDWIDTHPAUSE"] = sliderBandwidth.Value.ToString();
                }
                else
                {
                    this.objUtil.WriteUserProfile(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                        Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "BANDWIDTH",
                        string.Format("{0}", this.sliderBandwidth.Value));
                    BriveDorSettingsInitValues["BANDWIDTH"] = this.sliderBandwidth.Value.ToString();
                }

                /* Appending MPC Name and Map user Name in the DropDown List
                so that next time user find it easy to select from the list.
                */
                try
                {
                    // AutoComp.ini keeps comma-separated history. Example: "PC1,PC2" plus the text
                    // "PC3" becomes "PC1,PC2,PC3". From an empty entry, ",PC3" is built and
                    // trimmed to "PC3". The inner catch swallows failures so this history step
                    // never fails the save.
                    string sMPCNames = string.Empty;
                    this.objUtil.ReadFromIni(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\", "AutoComp.ini", "Settings", "MPCNames", ref sMPCNames);
                    List<string> lstMPCNames = new List<string>(sMPCNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                    // The match is exact and case-sensitive. Empty text is never found after
                    // RemoveEmptyEntries, but appending "," to the history changes nothing once
                    // commas are trimmed.
                    if (!lstMPCNames.Contains(txtMPCName.Text))
                    {
                        sMPCNames = sMPCNames + "," + txtMPCName.Text;
                        this.objUtil.WriteIntoIni(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                            "AutoComp.ini", "Settings", "MPCNames", sMPCNames.Trim(new char[] { ',' }));
                    }

                    this.txtMPCName.Invalidate();
                    // The autocomplete source is rebuilt from the in-memory string, including any
                    // name just appended. Empty entries are dropped by the split.
                    if (!string.IsNullOrEmpty(sMPCNames.Trim(new char[] { ',' })))
                    {
                        string[] strMCPNamesData = sMPCNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection acscMCPName = new AutoCompleteStringCollection();
                        acscMCPName.AddRange(strMCPNamesData);
                        this.txtMPCName.AutoCompleteCustomSource = acscMCPName;
                    }
                    lstMPCNames.Clear();

                    sMPCNames = string.Empty;
                    // sMPCNames and lstMPCNames are reused here for the map user-name history,
                    // which follows the same append-and-rebuild steps as above.
                    this.objUtil.ReadFromIni(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\", "AutoComp.ini", "Settings", "MapUserName", ref sMPCNames);
                    lstMPCNames = new List<string>(sMPCNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));

                    if (!lstMPCNames.Contains(txtMapUsername.Text))
                    {
                        sMPCNames = sMPCNames + "," + txtMapUsername.Text;
                        this.objUtil.WriteIntoIni(this.GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                            "AutoComp.ini", "Settings", "MapUserName", sMPCNames.Trim(new char[] { ',' }));
                    }

                    this.txtMapUsername.Invalidate();
                    if (!string.IsNullOrEmpty(sMPCNames.Trim(new char[] { ',' })))
                    {
                        string[] strMCPNamesData = sMPCNames.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection acscMCPName = new AutoCompleteStringCollection();
                        acscMCPName.AddRange(strMCPNamesData);
                        this.txtMapUsername.AutoCompleteCustomSource = acscMCPName;
                    }

                    lstMPCNames.Clear();
                }
                catch { }

                //Setting setting changed value to false after settings saved
                bsettingschanged = false;

                //*******  check whether to move the mpc data locate to server 
                if (UtilDedup.Instance.IsDedupServer && sOldMpc != BriveDorSettingsInitValues["MPCNAME"])
                {
                    //get login user path
                    string sLUPath = objUtil.GetPortablePath(objUtil.APPDATA_PATH) + strUserName + "\\";
                    // The local XML under the device's server root is updated synchronously with
                    // the new name. The server update then runs on a separate thread so the UI
                    // does not wait for it.
                    objUtil.UpdateMPCNameInLocalDBXML(objUtil.GetDeviceInfo(strUserName).ServerRoot
                        , sLUPath, strUserName, BriveDorSettingsInitValues["MPCNAME"]);
                    // UpdateMPCinServer reads MPCNAME from the baseline dictionary when it runs,
                    // not a value captured here.
                    new Thread(() => UpdateMPCinServer(strUserName)).Start();
                }

                // This must be computed before SaveExcludes, which reloads the exclude baseline,
                // so that the later event check still sees the change.
                bool excludeListIsChanged = IsExcludeListChanged();
                bool result = true;
                bool isScanRunning = Util.IsBackupRunning(strUserName);
                bool isdedupadmin = UtilDedup.Instance.IsDedupServerUser(strUserName);
                // The BACKUPTYPE path below uses gop.sUsername, which comes from a new
                // GlobalOperation and not from strUserName.
                GlobalOperation gop = new GlobalOperation();
                string backuptype = string.Empty;
                // The prompt appears only when the exclude list changed, the user is a dedup
                // admin, a backup is running and BACKUPTYPE is ONLINE_INT or ONLINE_SCH. Answering
                // No sets result to false and LoadExcludeData restores the list views; the other
                // settings stay written.
                if (excludeListIsChanged && isdedupadmin)
                {
                    if (isScanRunning)
                    {
                        objUtil.ReadUserProfile(gop.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\" + gop.sUsername + "\\",
                            Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "BACKUPTYPE", ref backuptype);
                        if (backuptype == "ONLINE_INT" || backuptype == "ONLINE_SCH")
                        {
                            if (System.Windows.Forms.DialogResult.No == MessageBoxForm.Show("Backup is in Progress. Click on 'Yes' if you wish to restart the ongoing backup and Save Settings. Click 'No' otherwise.", MessageBoxFormButtons.YesNo))
                            {
                                result = false;
                                LoadExcludeData();
                            }
                        }
                    }
                }
                // On this path the exclude files are written, the main form is updated,
                // LOAD_USERSETTINGS asks for the settings to be reloaded, and the excluded-item
                // lists are refreshed.
                if (result)
                {
                    SaveExcludes();
                    // The form is looked up by name among the open forms. If none matches, the
                    // next line throws and the outer catch returns false after all earlier writes
                    // have been made.
                    Main_UI objMain = (Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                    objMain.DisplaySaveChangesPopup(true);
                    objMain.ShowHideRestoreLoc();
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.LOAD_USERSETTINGS, string.Empty));
                    ExcludedItems.Instance.RefreshExcludedItemsLists();
                    if (excludeListIsChanged && isdedupadmin)
                    {
                        objUtil.Write_Trace("[ExcludeListChange:1 - Raising ExcludeListChanged event");
                        // Receives whether a backup was running when the change was detected.
                        ExcludeListChanged(isScanRunning);
                    }
                }

                //true - if m/c name is changed then send update user settings to server
                bool isMCname = (sOldMpc != BriveDorSettingsInitValues["MPCNAME"]);
                // Carries the verify schedule string from PrepareVerifySelectionValue and whether
                // the machine name changed in this save.
                TCPClientWrapper.Instance.SendMessage(new RemoteManageSettingsCommand(strUserName, Util.GetCurrentProfilename(), string.Empty, string.Empty, PrepareVerifySelectionValue(), isMCname));
                if (CPUThrottleUpdated)
                {
                    // CPUThrottleUpdated was captured before the INI loop; this sends the current
                    // trackbar value.
                    TCPClientWrapper.Instance.SendMessage(new ThrottleCPUUsageCommand(trackBarCPUThrottle.Value));
                    objUtil.Write_Trace("Started Throttling CPU...");
                }
            }
            catch (Exception Ex)
            {
                // Only the exception is logged; files and messages already written or sent stay in
                // place.
                objUtil.Write_Trace(objUtil.FormatExceptionData(Ex));
                return false;
            }
            return true;
        }

        /// <summary>
        /// To initialy set m/c name in server and other devices
        /// </summary>
        /// <param name="strUserName"></param>
        private void UpdateMPCinServer(string strUserName)
        {
            // Runs on the worker thread started by SaveSettings. BucketManagement gets the Windows
            // account name, while the update uses strUserName. NickNameUpdated is raised with null
            // sender and arguments, on this worker thread, and only when UpdateMPCName succeeds.
            BucketCreationError bucketError;
            BucketManagement objBu = new BucketManagement(Environment.UserName);
            if (objBu.UpdateMPCName(strUserName, BriveDorSettingsInitValues["MPCNAME"], out bucketError) && NickNameUpdated != null)
                NickNameUpdated(null, null);
        }

        /// <summary>
        /// This mehod is used to save the exclude rules 
        /// into the files in the cache directory.
        /// </summary>
        /// <returns>true on success; false on failure</returns>
        private bool SaveExcludes()
        {
            // When the views match the loaded dictionaries, nothing is written and true is
            // returned.
            if (IsExcludeListChanged())
            {
                try
                {
                    // Each file is deleted and then rebuilt by appending one row at a time. Each
                    // line is the row text followed by "1" when checked or "0" when not. Example:
                    // checked "C:\a.txt" becomes "C:\a.txt1" and a newline.
                    IDComponent.Utility.Util.Delete(false, this.GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\ExcludeFileFullpath.txt");
                    IDComponent.Utility.Util.Delete(false, this.GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\ExcludeOption.txt");
                    foreach (ListViewItem item in lvwExclFullPath.Items)
                    {
                        // Rows with image 0 go to ExcludeFileFullpath.txt and rows with image 1 go
                        // to ExcludeOption.txt. When IDRIVEAPPLICATION is 4, every row not using
                        // image 0 goes to ExcludeOption.txt; otherwise rows with any other image
                        // index are not written.
                        if (item.ImageIndex == 0)
                        {
                            if (item.Checked)
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\", "ExcludeFileFullpath.txt", item.Text + "1" + Environment.NewLine, System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\", "ExcludeFileFullpath.txt", item.Text + "0" + Environment.NewLine, System.Text.Encoding.Unicode);
                            }
                        }
                        else if (item.ImageIndex == 1 || IDRIVEAPPLICATION == 4)
                        {
                            if (item.Checked)
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\", "ExcludeOption.txt", item.Text + "1" + Environment.NewLine, System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\", "ExcludeOption.txt", item.Text + "0" + Environment.NewLine, System.Text.Encoding.Unicode);
                            }
                        }
                    }

                    IDComponent.Utility.Util.Delete(false, this.GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\ExcludeWldFile.txt");
                    IDComponent.Utility.Util.Delete(false, this.GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\ExcludeWldFld.txt");

                    // Same split as above, except each partial-path line ends with "\r" only, not
                    // Environment.NewLine.
                    foreach (ListViewItem item in lvwExclPartPath.Items)
                    {
                        if (item.ImageIndex == 0)
                        {
                            if (item.Checked)
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                                    "ExcludeWldFile.txt", item.Text + "1\r", System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\", "ExcludeWldFile.txt"
                                    , item.Text + "0\r", System.Text.Encoding.Unicode);
                            }
                        }
                        else if (item.ImageIndex == 1 || IDRIVEAPPLICATION == 4)
                        {
                            if (item.Checked)
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                                    "ExcludeWldFld.txt", item.Text + "1\r", System.Text.Encoding.Unicode);
                            }
                            else
                            {
                                objUtil.WriteFile_Append(GlobalOp.sLogPath + IDComponent.Utility.Constants.IBCOMMON + "\\",
                                    "ExcludeWldFld.txt", item.Text + "0\r", System.Text.Encoding.Unicode);
                            }
                        }
                    }

                    //Reloading Exclude Items so that the Dictionary containing values read from
                    //exclude files gets updated for dirty check during close
                    ReloadExcludeItems();
                    // This is sent with an empty verify value and a false name-change flag, after
                    // ReloadExcludeItems has refreshed the baseline dictionaries.
                    TCPClientWrapper.Instance.SendMessage(new RemoteManageSettingsCommand(GlobalOp.sUsername,
                        Util.GetCurrentProfilename(), string.Empty, string.Empty, string.Empty, false));
                }
                catch (Exception ex)
                {
                    // Only the message is logged. The files may be left partly rewritten, and
                    // SaveSettings does not look at this return value.
                    objUtil.Write_Trace("Error in Settings.SaveExcludes: " + ex.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the verify schedule string from the combo box, spinner and time picker. Days
        /// gives "3:14:5" for 3 days at 14:05, with hour and minute not zero-padded. Hours gives
        /// "00:6:00" and Minutes gives "00:00:30". Any other selection gives an empty string. An
        /// exception, such as a null SelectedItem, gives "1:00:00".
        /// </summary>
        private string PrepareVerifySelectionValue()
        {
            StringBuilder strVerifyselectionvalue = new StringBuilder();

            try
            {
                if (ComboVerifySelection.SelectedItem.ToString() == "Days")
                {
                    strVerifyselectionvalue.Append(Convert.ToString(UpDownVerifySelection.Value));
                    strVerifyselectionvalue.Append(":");
                    strVerifyselectionvalue.Append(DTPickerVerifySelection.Value.Hour);
                    strVerifyselectionvalue.Append(":");
                    strVerifyselectionvalue.Append(DTPickerVerifySelection.Value.Minute);
                }
                else if (ComboVerifySelection.SelectedItem.ToString() == "Hours")
                {
                    strVerifyselectionvalue.Append("00:");
                    strVerifyselectionvalue.Append(Convert.ToString(UpDownVerifySelection.Value));
                    strVerifyselectionvalue.Append(":00");
                }
                else if (ComboVerifySelection.SelectedItem.ToString() == "Minutes")
                {
                    strVerifyselectionvalue.Append("00:00:");
                    strVerifyselectionvalue.Append(Convert.ToString(UpDownVerifySelection.Value));
                }
            }
            catch (Exception)
            {
                strVerifyselectionvalue.Clear();
                strVerifyselectionvalue.Append("1:00:00");
            }

            return strVerifyselectionvalue.ToString();
        }

        /// <summary>
        /// Reads the user folder name from the INI, validates the key, and writes the encrypted,
        /// trimmed key to "ibwtemptxt" in that folder. Both key boxes are then disabled so the
        /// saved key cannot be edited. Any exception returns false without a message.
        /// </summary>
        private bool SaveRSyncEncKey()
        {
            try
            {
                string _sUserName = "";
                this.objUtil.ReadUserProfile(GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", ref _sUserName);
                if (ValidateEncKey()) //ENC KEY IS VALID
                {
                    this.objUtil.WriteFile(GlobalOp.sAppPath + IDComponent.Utility.Constants.IBCOMMON + "\\" + _sUserName + "\\", "ibwtemptxt", IDComponent.Utility.Util.EncryptPwd(this.txtEncKey.Text.Trim()), System.Text.Encoding.Unicode);
                    this.txtEncKey.Enabled = false;
                    this.txtChfEncKey.Enabled = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Checks run in order, and the first failure shows its localized message, focuses the key
        /// box and returns false. The order is: empty, fewer than 4 characters, more than 255,
        /// different from the confirmation box, then containing a space. Example: "abc" fails the
        /// length check; "abcd" against "abcD" fails the match check.
        /// </summary>
        private bool ValidateEncKey()
        {
            try
            {
                if (txtEncKey.Text == "")
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENTERENCRYPTIONKEY"), "", MessageBoxFormButtons.OK);
                    txtEncKey.Focus();
                    return false;
                }
                else if (this.txtEncKey.Text.Length < 4)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAIN4ORMORE"), "", MessageBoxFormButtons.OK);
                    txtEncKey.Focus();
                    return false;
                }
                else if (this.txtEncKey.Text.Length > 255)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAINUPTO255"), "", MessageBoxFormButtons.OK);
                    txtEncKey.Focus();
                    return false;
                }
                else if (this.txtEncKey.Text != this.txtChfEncKey.Text)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTKEYSAME"), "", MessageBoxFormButtons.OK);
                    txtEncKey.Focus();
                    return false;
                }
                else if (this.txtEncKey.Text.Contains(" "))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCRYPTIONKEYCONTAINSPACE"), "", MessageBoxFormButtons.OK);
                    txtEncKey.Focus();
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// This method allows user to browse any location for storing the files
        /// system's open in VSS Temp path.
        /// </summary>
        private void ShowTempFolderBrowser()
        {
            // On OK, the root of the chosen folder decides validity: a drive that is not fixed, or
            // a folder without write access, produces a message and reopens the browser
            // recursively. A valid choice fills txtVSStemppath. Cancel or an empty root leaves the
            // text unchanged, and exceptions are swallowed.
            try
            {
                LocalFolderBrowseDialog objBrowse = new LocalFolderBrowseDialog();

                objBrowse.Caption = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SEL_OPENFLBKP");

                string _sErrMessage = string.Empty;
                if (objBrowse.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Example: "D:\Data" gives "D:\", which the drive-type message shows as "D:"
                    // after TrimEnd.
                    string drive = System.IO.Path.GetPathRoot(objBrowse.SelectedFolder);

                    if (!string.IsNullOrEmpty(drive))
                    {
                        _sErrMessage = string.Empty;
                        DriveInfo di = new DriveInfo(drive);
                        if (di.DriveType != DriveType.Fixed)
                            _sErrMessage = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_OPENFILE_TEMPPATH"), drive.TrimEnd(new char[] { '\\' }));
                        else if (!objUtil.ChkforWriteAccess_FolderPath(objBrowse.SelectedFolder))
                            _sErrMessage = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), objBrowse.SelectedFolder);

                        if (!string.IsNullOrEmpty(_sErrMessage))
                        {
                            MessageBoxForm.Show(_sErrMessage);
                            // Each retry opens a new dialog before this one's Close runs, so the
                            // recursion depth grows with every rejected choice.
                            ShowTempFolderBrowser();
                        }
                        else
                        {
                            txtVSStemppath.Text = objBrowse.SelectedFolder;
                        }
                    }
                }
                objBrowse.Close();
            }
            catch
            {

            }
        }

        private void btnVSStemppath_Click(object sender, EventArgs e)
        {
            try
            {
                ShowTempFolderBrowser();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds text-to-checked maps from the views and compares them with the loaded
        /// dictionaries in both directions using Except over key/value pairs, so added, removed or
        /// toggled rows all count. Example: baseline {a:true} and view {a:false} yields (a,false),
        /// which means changed. Duplicate row texts make ToDictionary throw, and the catch reports
        /// no change.
        /// </summary>
        private bool IsExcludeListChanged()
        {
            try
            {
                Dictionary<string, bool> fullPathItems = lvwExclFullPath.Items.Cast<ListViewItem>()
                    .ToDictionary(item => item.Text, item => item.Checked);
                Dictionary<string, bool> partialFileItems = lvwExclPartPath.Items.Cast<ListViewItem>()
                    .Where(item => item.ImageIndex == 0)
                    .ToDictionary(item => item.Text, item => item.Checked);
                Dictionary<string, bool> partialFolderItems = lvwExclPartPath.Items.Cast<ListViewItem>()
                    .Where(item => item.ImageIndex == 1)
                    .ToDictionary(item => item.Text, item => item.Checked);
                return fullPathItems.Except(dictExcludeItems).Any() || dictExcludeItems.Except(fullPathItems).Any()
                    || partialFileItems.Except(dictPartialExcludeFileItems).Any() || dictPartialExcludeFileItems.Except(partialFileItems).Any()
                    || partialFolderItems.Except(dictPartialExcludeFolderItems).Any() || dictPartialExcludeFolderItems.Except(partialFolderItems).Any();
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Adds the chosen files, network drives included, as checked full-path excludes. Names of
        /// 3 characters or fewer, such as "C:\", are skipped. A "My Computer" entry is skipped
        /// unless it contains ":\".
        /// </summary>
        private void mnuExclInsertFullPathFile_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFileBrowseDialog objBrowseFile = new LocalFileBrowseDialog();
                objBrowseFile.Caption = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SELECT_EXCLUDE_FILES");
                objBrowseFile.IsMultiSelect = true;
                objBrowseFile.IncludeNetworkDrive = true;
                if (objBrowseFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (string sFile in objBrowseFile.FileNames)
                    {
                        if (sFile.Length > 3)
                        {
                            if ((sFile.ToLowerInvariant().Trim() != "My Computer".ToLowerInvariant()) || (sFile.Contains(":\\")))
                            {
                                // The existing row must match the file text exactly, including
                                // case.
                                ListViewItem existingItem = lvwExclFullPath.Items.Cast<ListViewItem>().FirstOrDefault(item => item.Text == sFile);
                                // An existing row with the same text is checked; otherwise the
                                // file is added as a new checked row.
                                if (existingItem != null)
                                {
                                    existingItem.Checked = true;
                                }
                                else
                                {
                                    lvwExclFullPath.SmallImageList = imageListFilesDir;
                                    // The image is 0 when File.Exists is true and 1 otherwise, so
                                    // folders and missing paths get image 1, which SaveExcludes
                                    // writes to ExcludeOption.txt.
                                    lvwExclFullPath.Items.Add(sFile, sFile, (File.Exists(sFile) ? 0 : 1)).Checked = true;
                                }
                            }
                        }
                    }
                    // Skipped when the list is still empty.
                    if (lvwExclFullPath.Items.Count > 0)
                        lvwExclFullPath.EnsureVisible(lvwExclFullPath.Items.Count - 1);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.mnuExclInsertFullPathFile_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Values from 1 to 10 are stored as entered, values above 10 are clamped to 10, and zero
        /// or below is reset to 5. Setting Value here raises this handler again with the new value,
        /// which takes the first branch and stores the same value.
        /// </summary>
        private void UpDnFailPerc_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (UpDnFailPerc.Value > 0 && UpDnFailPerc.Value <= 10)
                {
                    AddToBriveDorServerIniDict("FailPercentValue", string.Format("{0}", UpDnFailPerc.Value));
                }
                else if (UpDnFailPerc.Value > 10)
                {
                    UpDnFailPerc.Value = 10;
                    AddToBriveDorServerIniDict("FailPercentValue", "10");
                }
                else
                {
                    UpDnFailPerc.Value = 5;
                    AddToBriveDorServerIniDict("FailPercentValue", "5");
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same pattern as the fail-percent handler: values from 1 to 30 are kept, values above 30
        /// become 30, and zero or below becomes 2. For example, 45 is stored as "30".
        /// </summary>
        private void UpDnNotify_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (UpDnNotify.Value > 0 && UpDnNotify.Value <= 30)
                {
                    AddToBriveDorServerIniDict("NoofDays", string.Format("{0}", UpDnNotify.Value));
                }
                else if (UpDnNotify.Value > 30)
                {
                    UpDnNotify.Value = 30;
                    AddToBriveDorServerIniDict("NoofDays", "30");
                }
                else
                {
                    UpDnNotify.Value = 2;
                    AddToBriveDorServerIniDict("NoofDays", "2");
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.UpDnNotify_ValueChanged: " + ex.Message);
            }
        }
    }
}
