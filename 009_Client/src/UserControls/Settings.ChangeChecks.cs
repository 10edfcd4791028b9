/*
 * Loads the settings control's values from INI profiles, applies server-sent lock flags to its
 * controls, and detects whether the user changed anything. Settings_Load detaches the change
 * handlers, runs Launch to fill the controls, reattaches the handlers, sends a remote-settings
 * command over TCP and then reapplies the lock flags. Lock state arrives as a string of '0' and
 * '1' characters from objUtil.GetRemoteManageLockSettings. That string is decoded into
 * prefLockSettings_Instance and then mirrored onto the controls. Change detection compares a
 * snapshot dictionary, BriveDorSettingsInitValues, with the local and server INI dictionaries and
 * with live control text, and stops at the first difference.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Client;
using Client.Utility;
using IDComponent;
using IDComponent.TCP;
using UserControls.Utility;
using Microsoft.Win32;
using IDComponent.Utility;
using System.Diagnostics.SymbolStore;

namespace UserControls
{
    public partial class Settings : UserControl
    {
        #region settings form constructor
        /// <summary>
        /// Decodes the lock string position by position into prefLockSettings_Instance, then greys
        /// out, blocks or disables each locked control and shows its padlock picture. Position 0 is
        /// CDP, 1 the scheduled-backup failure alert, 6 auto-pause, 9 excludes and 34 open-file
        /// backup. Positions 7, 8, 10 to 24, 28 and 31 to 33 are not read here.
        /// </summary>
        public void UpdatePreferencesLockSettings()
        {
            // The fetch sits outside the try block, so an exception from it leaves the method
            // before any flag or control is touched.
            string sReturnMsg = objUtil.GetRemoteManageLockSettings(g_strUserName);
            try
            {
                // A null or empty reply is replaced by a zero-filled string, so every flag below
                // reads as unlocked.
                if (string.IsNullOrEmpty(sReturnMsg))
                {
                    sReturnMsg = "0000000000000000000000000000000000000000";
                }
                else if (sReturnMsg.Length < 35)
                {
                    // Shorter strings are right-padded with '0', so positions the server did not
                    // send count as unlocked. For example, "101" becomes "101" followed by 32
                    // zeros.
                    for (int i = sReturnMsg.Length; i < 35; i++)
                    {
                        sReturnMsg = sReturnMsg + "0";
                    }
                }
                // Only the character '1' locks a setting. Any other character, including the '0'
                // padding, leaves it unlocked.
                prefLockSettings_Instance.IsCDPLocked = (sReturnMsg[0] == '1') ? true : false;
                prefLockSettings_Instance.IsSchBkpFailureAlertLocked = (sReturnMsg[1] == '1') ? true : false;
                prefLockSettings_Instance.IsPowerOffCheckLocked = (sReturnMsg[2] == '1') ? true : false;
                prefLockSettings_Instance.IsWakeUpCheckLocked = (sReturnMsg[3] == '1') ? true : false;
                prefLockSettings_Instance.IsWhereToSaveBeforeRestoreLocked = (sReturnMsg[4] == '1') ? true : false;
                prefLockSettings_Instance.IsSoftwareUpdatesAlertLocked = (sReturnMsg[5] == '1') ? true : false;
                prefLockSettings_Instance.IsAutoPauseCheckLocked = (sReturnMsg[6] == '1') ? true : false;
                prefLockSettings_Instance.IsExcludeLocked = (sReturnMsg[9] == '1') ? true : false;
                // The indices jump from 9 to 25; nothing between them is decoded here.
                prefLockSettings_Instance.IsFailurePercLocked = (sReturnMsg[25] == '1') ? true : false;
                prefLockSettings_Instance.IsIgnoreProtectionErrorsLocked = (sReturnMsg[26] == '1') ? true : false;
                prefLockSettings_Instance.IsVerifyBkpSetLocked = (sReturnMsg[27] == '1') ? true : false;
                prefLockSettings_Instance.IsMissingPercLocked = (sReturnMsg[29] == '1') ? true : false;
                prefLockSettings_Instance.IsUpldMultiChunksLocked = (sReturnMsg[30] == '1') ? true : false;
                // The highest index read is 34, which is why shorter replies are padded to at
                // least 35 characters before this block.
                prefLockSettings_Instance.IsOpenFileBkpLocked = (sReturnMsg[34] == '1') ? true : false;
            }
            catch
            {
            }
            // This runs after the empty catch. If decoding throws part way through, the controls
            // still follow whatever prefLockSettings_Instance holds, which can mix newly decoded
            // and earlier flags. A check box with AutoCheck false ignores clicks but keeps its
            // Checked value. Grey text in RGB 110,110,110 marks it as locked.
            chkStartAutoBkp.AutoCheck = chkCDP.AutoCheck = !prefLockSettings_Instance.IsCDPLocked;
            // One CDP flag covers the automatic-backup and CDP check boxes, their label, the
            // minutes spinner and the frequency combo.
            lblAutoBkp.ForeColor = chkStartAutoBkp.ForeColor = chkCDP.ForeColor = prefLockSettings_Instance.IsCDPLocked ? Color.FromArgb(110, 110, 110) : Color.Black;
            pictCDPDis.Visible = prefLockSettings_Instance.IsCDPLocked;
            UpDnStartAutoBkpInMinutes.Enabled = !prefLockSettings_Instance.IsCDPLocked;
            cmbCDPFreq.Enabled = !prefLockSettings_Instance.IsCDPLocked;
            chkEnableAutoUpdate.AutoCheck = !prefLockSettings_Instance.IsSoftwareUpdatesAlertLocked;
            chkEnableAutoUpdate.ForeColor = prefLockSettings_Instance.IsSoftwareUpdatesAlertLocked ? Color.FromArgb(110, 110, 110) : Color.Black;
            pictUpdateDis.Visible = prefLockSettings_Instance.IsSoftwareUpdatesAlertLocked;
            chkRestoreDest.AutoCheck = !prefLockSettings_Instance.IsWhereToSaveBeforeRestoreLocked;
            chkRestoreDest.ForeColor = prefLockSettings_Instance.IsWhereToSaveBeforeRestoreLocked ? Color.FromArgb(110, 110, 110) : Color.Black;
            pictRestoreDis.Visible = prefLockSettings_Instance.IsWhereToSaveBeforeRestoreLocked;
            UpDnFailPerc.Enabled = !prefLockSettings_Instance.IsFailurePercLocked;
            pictFailPercLock.Visible = prefLockSettings_Instance.IsFailurePercLocked;
            // Enabled is used here instead of AutoCheck, so the multi-chunk check box and its help
            // picture are fully disabled rather than only blocked from toggling.
            chkMultiEngine.Enabled = !prefLockSettings_Instance.IsUpldMultiChunksLocked;
            pictMultiEngineHelp.Enabled = !prefLockSettings_Instance.IsUpldMultiChunksLocked;
            picMutliChunksLock.Visible = prefLockSettings_Instance.IsUpldMultiChunksLocked;
            // The open-file lock also disables the temp-path label, text box, browse button and
            // browse picture, so the VSS path cannot be edited while locked.
            chkVSSforOPenfiles.Enabled = !prefLockSettings_Instance.IsOpenFileBkpLocked;
            pictOpenFile.Enabled = !prefLockSettings_Instance.IsOpenFileBkpLocked;
            picOpenBkpLock.Visible = prefLockSettings_Instance.IsOpenFileBkpLocked;
            lblCache.Enabled = !prefLockSettings_Instance.IsOpenFileBkpLocked;
            txtVSStemppath.Enabled = !prefLockSettings_Instance.IsOpenFileBkpLocked;
            btnVSStemppath.Enabled = !prefLockSettings_Instance.IsOpenFileBkpLocked;
            pictOpenFileBrowse.Enabled = !prefLockSettings_Instance.IsOpenFileBkpLocked;
            chkIgnoreErrors.AutoCheck = !prefLockSettings_Instance.IsIgnoreProtectionErrorsLocked;
            chkIgnoreErrors.ForeColor = prefLockSettings_Instance.IsIgnoreProtectionErrorsLocked ? Color.FromArgb(110, 110, 110) : Color.Black;
            pictIgnoreErrorsDis.Visible = prefLockSettings_Instance.IsIgnoreProtectionErrorsLocked;
            // The verify lock greys three labels and disables the spinner, unit combo, date-time
            // picker and verify-now button.
            lblAt.ForeColor = lblOR.ForeColor = lblVerifyBkpSet.ForeColor = prefLockSettings_Instance.IsVerifyBkpSetLocked ? Color.FromArgb(110, 110, 110) : Color.Black;
            UpDownVerifySelection.Enabled = !prefLockSettings_Instance.IsVerifyBkpSetLocked;
            ComboVerifySelection.Enabled = !prefLockSettings_Instance.IsVerifyBkpSetLocked;
            btn_VerifySelectionNow.Enabled = DTPickerVerifySelection.Enabled = !prefLockSettings_Instance.IsVerifyBkpSetLocked;
            pictVerifyLock.Visible = prefLockSettings_Instance.IsVerifyBkpSetLocked;
            // The auto-pause flag at position 6 is also refreshed by UpdateBandWidthLockSettings.
            // It disables both sliders here.
            chkbandwidth.AutoCheck = !prefLockSettings_Instance.IsAutoPauseCheckLocked;
            chkbandwidth.ForeColor = prefLockSettings_Instance.IsAutoPauseCheckLocked ? Color.FromArgb(110, 110, 110) : Color.Black;
            sliderBandwidth.Enabled = !prefLockSettings_Instance.IsAutoPauseCheckLocked;
            Sliderpause.Enabled = !prefLockSettings_Instance.IsAutoPauseCheckLocked;
            pictBWDis.Visible = prefLockSettings_Instance.IsAutoPauseCheckLocked;
            // Both exclude list views are disabled, whichever one LoadExcludeData left visible.
            lvwExclPartPath.Enabled = lvwExclFullPath.Enabled = !prefLockSettings_Instance.IsExcludeLocked;
            pictExclDis.Visible = prefLockSettings_Instance.IsExcludeLocked;
            // The failure-alert setting has no check box here, so locking only greys its label and
            // disables the notify spinner.
            lblAlertMsg.ForeColor = prefLockSettings_Instance.IsSchBkpFailureAlertLocked ? Color.FromArgb(110, 110, 110) : Color.Black;
            pictAlertDis.Visible = prefLockSettings_Instance.IsSchBkpFailureAlertLocked;
            UpDnNotify.Enabled = !prefLockSettings_Instance.IsSchBkpFailureAlertLocked;
            chkshutdown.AutoCheck = !prefLockSettings_Instance.IsPowerOffCheckLocked;
            chkshutdown.ForeColor = prefLockSettings_Instance.IsPowerOffCheckLocked ? Color.FromArgb(110, 110, 110) : Color.Black;
            pictShutDownDis.Visible = prefLockSettings_Instance.IsPowerOffCheckLocked;
            chkSleepMode.AutoCheck = !prefLockSettings_Instance.IsWakeUpCheckLocked;
            chkSleepMode.ForeColor = prefLockSettings_Instance.IsWakeUpCheckLocked ? Color.FromArgb(110, 110, 110) : Color.Black;
            pictSleepModDis.Visible = prefLockSettings_Instance.IsWakeUpCheckLocked;
        }

        /// <summary>
        /// Handlers are detached before Launch and reattached after it. This keeps values loaded
        /// into the check boxes, verify combo, spinner and picker from firing change handlers as if
        /// the user had edited them. Detaching first also stops a repeated Load from attaching each
        /// handler twice, because removing a handler that is not attached does nothing.
        /// </summary>
        private void Settings_Load(object sender, EventArgs e)
        {
            UnSubscribeSettingsEvents();
            Launch();
            SubscribeSettingsEvents();
			// Sends a RemoteManageSettingsCommand carrying the user name and current profile name,
			// with the remaining fields empty or false. Nothing here waits for a reply.
			TCPClientWrapper.Instance.SendMessage(
                new RemoteManageSettingsCommand(g_strUserName, Util.GetCurrentProfilename(),
                                                String.Empty, String.Empty, "", false));
           
            // Lock flags are applied a second time here; Launch already applied them once.
            UpdatePreferencesLockSettings();
            // This only refreshes the auto-pause flag. It runs after the controls were set, so the
            // sliders pick up the refreshed flag on the next UpdatePreferencesLockSettings call.
            UpdateBandWidthLockSettings();
            // This is set after SubscribeSettingsEvents, so
            // ComboVerifySelection_SelectedIndexChanged runs if the index actually changes.
            ComboVerifySelection.SelectedIndex = ZERO;
        }

        /// <summary>
        /// This must list the same control and handler pairs as SubscribeSettingsEvents. A handler
        /// present in only one list would either fire during loading or end up attached twice.
        /// </summary>
        private void UnSubscribeSettingsEvents()
        {
            chkCDP.CheckedChanged -= new EventHandler(chkCDP_CheckedChanged);
            chkMultiProfile.CheckedChanged -= new System.EventHandler(chkMultiProfile_CheckedChanged);
            chkSleepMode.CheckedChanged -= new EventHandler(chkSleepMode_CheckedChanged);
            chkshutdown.CheckedChanged -= new System.EventHandler(chkshutdown_CheckedChanged);
            chk7DaysAlert.CheckedChanged -= new EventHandler(chk7DaysAlert_CheckedChanged);
            chkFailPerc.CheckedChanged -= new EventHandler(chkFailPerc_CheckedChanged);
            chkRestoreDest.CheckedChanged -= new EventHandler(chkRestoreDest_CheckedChanged);
            chkIgnoreErrors.CheckedChanged -= new EventHandler(chkIgnoreErrors_CheckedChanged);
            chkMultiEngine.CheckedChanged -= new EventHandler(chkMultiEngine_CheckedChanged);
            chkEnableAutoUpdate.CheckedChanged -= new EventHandler(chkEnableAutoUpdate_CheckedChanged);
            chkoptintwrk.CheckedChanged -= new System.EventHandler(chkNetworkResourceOptimise_CheckedChanged);
            ComboVerifySelection.SelectedIndexChanged -= new System.EventHandler(ComboVerifySelection_SelectedIndexChanged);
            UpDownVerifySelection.ValueChanged -= new System.EventHandler(UpDownVerifySelection_ValueChanged);
            DTPickerVerifySelection.ValueChanged -= new System.EventHandler(DTPickerVerifySelection_ValueChanged);
        }

        private void SubscribeSettingsEvents()
        {
            chkCDP.CheckedChanged += new EventHandler(chkCDP_CheckedChanged);
            chkMultiProfile.CheckedChanged += new System.EventHandler(chkMultiProfile_CheckedChanged);
            chkSleepMode.CheckedChanged += new EventHandler(chkSleepMode_CheckedChanged);
            chkshutdown.CheckedChanged += new System.EventHandler(chkshutdown_CheckedChanged);
            chk7DaysAlert.CheckedChanged += new EventHandler(chk7DaysAlert_CheckedChanged);
            chkFailPerc.CheckedChanged += new EventHandler(chkFailPerc_CheckedChanged);
            chkRestoreDest.CheckedChanged += new EventHandler(chkRestoreDest_CheckedChanged);
            chkIgnoreErrors.CheckedChanged += new EventHandler(chkIgnoreErrors_CheckedChanged);
            chkMultiEngine.CheckedChanged += new EventHandler(chkMultiEngine_CheckedChanged);
            chkEnableAutoUpdate.CheckedChanged += new System.EventHandler(chkEnableAutoUpdate_CheckedChanged);
            chkoptintwrk.CheckedChanged += new EventHandler(chkNetworkResourceOptimise_CheckedChanged);
            ComboVerifySelection.SelectedIndexChanged += new System.EventHandler(ComboVerifySelection_SelectedIndexChanged);
            UpDownVerifySelection.ValueChanged += new System.EventHandler(UpDownVerifySelection_ValueChanged);
            DTPickerVerifySelection.ValueChanged += new System.EventHandler(DTPickerVerifySelection_ValueChanged);
        }

        /// <summary>
        /// Stores the network-optimisation choice as ONECHAR or ZEROCHAR through
        /// AddToBriveDorIniDict. Any exception is swallowed, so the check box never reports a
        /// failed store.
        /// </summary>
        private void chkNetworkResourceOptimise_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                AddToBriveDorIniDict("ISNETWORKRESOURCEOPTIMISED", (chkoptintwrk.Checked ? ONECHAR : ZEROCHAR));
            }
            catch { }
        }
        #endregion

        #region bandwidth throttling
        /// <summary>
        /// Reads from IBWINIDRIVEINI in the IBCOMMON folder under the application path. Auto-pause
        /// is on only when AUTOPAUSECHECK reads exactly ONECHAR. The pause slider and its two
        /// labels are visible only in that case.
        /// </summary>
        public void LoadBandwidthSettings()
        {
            string sReadValue = string.Empty;
            string sProperValue = string.Empty;

            objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOPAUSECHECK", ref sReadValue);

            bool autopausecheck = sReadValue == ONECHAR;
            chkbandwidth.Checked = autopausecheck;
            Sliderpause.Visible = autopausecheck;
            lblPause.Visible = autopausecheck;
            lblBW2.Visible = autopausecheck;

            if (autopausecheck)
            {
                sProperValue = string.Empty;
                // A missing BANDWIDTHPAUSE value defaults to TWENTYFIVE, and a missing PCNOTINUSE
                // value defaults to HUNDRED.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, AUTOPAUSE, BANDWIDTHPAUSE, ref sProperValue);
                if (sProperValue == "")
                {
                    sProperValue = TWENTYFIVE;
                }
                // Convert.ToUInt16 throws FormatException for non-numeric text and
                // OverflowException for negative values or values above 65535. There is no try
                // block here, so either exception reaches the caller.
                sliderBandwidth.Value = Convert.ToUInt16(sProperValue);

                sProperValue = string.Empty;
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, AUTOPAUSE,
                                                    PCNOTINUSE, ref sProperValue);
                if (sProperValue == "")
                {
                    sProperValue = HUNDRED;
                }
                Sliderpause.Value = Convert.ToUInt16(sProperValue);

            }
            else
            {
                // Without auto-pause the same slider shows the plain bandwidth throttle, read from
                // the BANDWIDTH key under ELMERAIDRIVE instead of AUTOPAUSE.
                lblBW1.Text = LocalizationUtility.GetLocalizedMessage("THROTTLEVALUE");

                sProperValue = string.Empty;
                // A missing BANDWIDTH value defaults to HUNDRED before it is placed on the slider.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BANDWIDTH", ref sProperValue);
                if (sProperValue == "")
                {
                    sProperValue = HUNDRED;
                }
                sliderBandwidth.Value = Convert.ToUInt16(sProperValue);
            }

            // Both labels are built from the slider values after they are set, for example 25
            // followed by PERCENTCHAR. The pause label is written even while it is hidden.
            lablBandWidth.Text = sliderBandwidth.Value + PERCENTCHAR;
            lblPause.Text = Sliderpause.Value + PERCENTCHAR;
            // Only the auto-pause flag is refreshed; the sliders are not re-greyed by this call.
            UpdateBandWidthLockSettings();
        }

        /// <summary>
        /// Takes the user name from a new GlobalOperation rather than from g_strUserName, and reads
        /// only position 6. A reply that is empty or shorter than 22 characters leaves the flag as
        /// it was. This differs from UpdatePreferencesLockSettings, which pads short replies.
        /// </summary>
        public void UpdateBandWidthLockSettings()
        {
            string sReturnMsg = string.Empty;
            Client.Utility.GlobalOperation GOp = new Client.Utility.GlobalOperation();
            sReturnMsg = objUtil.GetRemoteManageLockSettings(GOp.sUsername);
            if (!string.IsNullOrEmpty(sReturnMsg) && sReturnMsg.Length >= 22)
            {
                prefLockSettings_Instance.IsAutoPauseCheckLocked = (sReturnMsg[6] == '1') ? true : false;
            }
        }
        #endregion
        /// <summary>
        /// Maps a backup frequency in seconds to a fixed English label, for example "1800" to "30
        /// Minutes" and "86400" to "24 Hours". Numbers not in the table return an empty string.
        /// Non-numeric text makes Convert.ToInt64 throw, which is caught and also returns empty. A
        /// null string converts to 0 and falls to the default case.
        /// </summary>
        private string GetProperStringVal(string sBackupFreqVal)
        {
            try
            {
                string retStr = string.Empty;
                long elmeRaFreqVal = Convert.ToInt64(sBackupFreqVal);
                switch (elmeRaFreqVal)
                {
                    #region case statement
                    case 60:
                        {
                            retStr = "Every Minute";
                            break;
                        }
                    case 300:
                        {
                            retStr = "5 Minutes";
                            break;
                        }
                    case 600:
                        {
                            retStr = "10 Minutes";
                            break;
                        }
                    case 900:
                        {
                            retStr = "15 Minutes";
                            break;
                        }
                    case 1800:
                        {
                            retStr = "30 Minutes";
                            break;
                        }
                    case 3600:
                        {
                            retStr = "1 Hour";
                            break;
                        }
                    case 7200:
                        {
                            retStr = "2 Hours";
                            break;
                        }
                    case 18000:
                        {
                            retStr = "5 Hours";
                            break;
                        }
                    case 36000:
                        {
                            retStr = "10 hours";
                            break;
                        }
                    case 43200:
                        {
                            retStr = "12 Hours";
                            break;
                        }
                    case 86400:
                        {
                            retStr = "24 Hours";
                            break;
                        }
                    default:
                        {
                            retStr = string.Empty;
                            break;
                        }
                    #endregion
                }
                return retStr;
            }
            catch
            {
                return string.Empty;
            }
        }
       
        /// <summary>
        /// Reads ISCPUTHROTTLE into the field iscputhrottleenabled; only the exact text "1" shows
        /// the CPU throttling panel. The loaders then fill preferences, mapped drives, excludes and
        /// languages. Locks are applied after the loaders so they act on freshly loaded controls.
        /// </summary>
        public void Launch()
        {
            objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                                               ELMERAIDRIVE, "ISCPUTHROTTLE", ref iscputhrottleenabled);
            if (iscputhrottleenabled == "1")
            {
                flowPnlCpuThrottling.Show();
            }
            else
            {
                flowPnlCpuThrottling.Hide();
            }
            LoadPreferences();
            LoadMapDriveDetails();
            LoadExcludeData();
           
            BindLanguages();
            UpdatePreferencesLockSettings();
            // The localized message is used as a format string, with Util.ProductName placed at
            // its placeholder.
            lblBackupLocation.Text = string.Format(LocalizationUtility.GetLocalizedMessage("LBLBACKUPLOCATION"), Util.ProductName);
        }

        #region exclude section
        /// <summary>
        /// Both list views are cleared first, so a repeated Launch does not append duplicate rows.
        /// Defaults load before non-defaults, and ReloadExcludeItems runs last. Only one list is
        /// shown: the partial-path list when PREF_EXCLUDE_LSTVIEW_HEADER2 is checked, otherwise the
        /// full-path list.
        /// </summary>
        private void LoadExcludeData()
        {
            lvwExclFullPath.Items.Clear();
            lvwExclPartPath.Items.Clear();
            LoadDefaultExcludes();
            LoadNonDefaultExcludes();
            ReloadExcludeItems();
            if (PREF_EXCLUDE_LSTVIEW_HEADER2.Checked == true)
            {
                lvwExclPartPath.Show();
                lvwExclFullPath.Hide();
            }
            else
            {
                lvwExclPartPath.Hide();
                lvwExclFullPath.Show();
            }
        }
        #endregion

        #region IsSettingsChanged
        /// <summary>
        /// Returns true at the first difference from the snapshot. Checks run in this order: local
        /// INI keys, server alert keys, bandwidth keys, control text and check boxes, fail
        /// percentages, mapped drives, verify duration, exclude list, CPU throttle, and encryption
        /// fields. Any exception is traced and reported as no change.
        /// </summary>
        private Boolean IsSettingsChanged()
        {
            try
            {
                // A false first argument compares against BriveDorIniValues, and true compares
                // against BriveDorServerIniValues. The snapshot is always the other side of the
                // comparison.
                if (IsValueChanged(false, CDPCHECKED) || IsValueChanged(false, CDPFREQ) ||
                    IsValueChanged(false, USEVSS) || IsValueChanged(false, SHUTDOWN) ||
                    IsValueChanged(false, RESTORELOC) || IsValueChanged(false, SLEEPMODE) ||
                    IsValueChanged(false, "AutoUpdateStatus") || IsValueChanged(false, IGNOREPROTECTIONERRORS) || 
                    IsValueChanged(false, MULTIENGINE) || IsValueChanged(false, ISNETWORKRESOURCEOPTIMISED))
                {
                    return true;
                }
                if (IsValueChanged(true, "SchAlert") ||
                    IsValueChanged(true, "NoofDays"))
                {
                    return true;
                }

                // AUTOPAUSECHECK is compared as a local key, while BANDWIDTH, BANDWIDTHPAUSE and
                // PCNOTINUSE are compared as server keys.
                if (IsValueChanged(true, BANDWIDTH) || IsValueChanged(true, BANDWIDTHPAUSE) ||
                    IsValueChanged(false, AUTOPAUSECHECK) || IsValueChanged(true, PCNOTINUSE))
                {
                    return true;
                }
                // The path and multi-profile values are compared with live controls, not
                // dictionaries, and only when the snapshot holds the key. TrimEnd with an empty
                // char array strips trailing white space, so a text box holding "C:\Temp " matches
                // a stored "C:\Temp".
                if ((BriveDorSettingsInitValues.ContainsKey(OPENFILEPATH)
                         && BriveDorSettingsInitValues[OPENFILEPATH] !=
                            txtVSStemppath.Text.TrimEnd(new char[0]))
                     ||
                     (BriveDorSettingsInitValues.ContainsKey("MultiProfile")
                      && BriveDorSettingsInitValues["MultiProfile"] !=
                         (chkMultiProfile.Checked ? ONECHAR : ZEROCHAR)))
                    return true;

                // The MPC name is compared untrimmed, so even a trailing space counts as a change.
                if (BriveDorSettingsInitValues.ContainsKey(MPCNAME)
                    && BriveDorSettingsInitValues[MPCNAME] !=
                    txtMPCName.Text )
                    return true;
              
                if (IsValueChanged(true, "FailPercent") || IsValueChanged(true, "FailPercentValue"))
                {
                    return true;
                }
				if (IsValueChanged(true, "FailPercentForMissing") || IsValueChanged(true, "FailPercentValueForMissing"))
                {
                    return true;
                }
                if (IsMappedDriveDetailsChanged())
                {
                    return true;
                }
                if (IsVerifySelectionSettingsChanged())
                    return true;
                if (IsExcludeListChanged())
                    return true;
                if (IsValueChanged(false, CPUTHROTTLE))
                {
                    return true;
                }
                // Encryption values are compared only while isEncryptionEnabled is true.
                // Otherwise, edits to the key boxes do not count as changes.
                if (isEncryptionEnabled == true)
                {
                    if (IsValueChanged(true, ENCON)) return true;
                    if (IsValueChanged(true, MIRROR)) return true;
                    if ((BriveDorSettingsInitValues.ContainsKey(ENCKEY)
                        && BriveDorSettingsInitValues[ENCKEY] !=
                        txtEncKey.Text.TrimEnd(new char[0]))
                        ||
                        (BriveDorSettingsInitValues.ContainsKey(CONFIRMENCKEY) &&
                        BriveDorSettingsInitValues[CONFIRMENCKEY] !=
                        txtChfEncKey.Text.TrimEnd(new char[0])))
                        return true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in IsSettingsChanged: " + ex.Message);
                return false;
            }
            return false;
        }

        /// <summary>
        /// Reports a change only when the key is present in both dictionaries and the values
        /// differ. The != operator compares the strings ordinally and case-sensitively, so "1"
        /// against "0" is true and "Yes" against "yes" is also true. A key missing from either
        /// dictionary returns false. Exceptions are traced and also return false.
        /// </summary>
        private bool IsValueChanged(bool bIsServerIniKey, string key)
        {
            try
            {
                if (bIsServerIniKey)
                {
                    if (BriveDorServerIniValues.ContainsKey(key) && BriveDorSettingsInitValues.ContainsKey(key))
                    {
                        if (BriveDorServerIniValues[key] != BriveDorSettingsInitValues[key])
                        {
                            return true;
                        }
                    }
                    else
                        return false;

                }
                else
                {
                    if (BriveDorIniValues.ContainsKey(key) && BriveDorSettingsInitValues.ContainsKey(key))
                    {
                        if (BriveDorIniValues[key] != BriveDorSettingsInitValues[key])                       
                        {
                            return true;  
                        }
                    }
                    else
                        return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in IsValueChanged: " + ex.Message);
                return false;
            }

        }
        

        /// <summary>
        /// Pairs each current mapping with the initial mapping that has the same driveletter, using
        /// FirstOrDefault. It then compares sharepath, username, Password and authenticate, and the
        /// first mismatch returns true.
        /// </summary>
        private bool IsMappedDriveDetailsChanged()
        {
            foreach (MapDetails mapdetail in arrMapDetails)
            {
                
                MapDetails iDetails = arrMapInitDetails.Cast<MapDetails>().Where(detail => mapdetail.driveletter == detail.driveletter).FirstOrDefault();
                if (iDetails.sharepath != mapdetail.sharepath || iDetails.username != mapdetail.username || iDetails.Password != mapdetail.Password || iDetails.authenticate != mapdetail.authenticate)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The snapshot value comes from PrepareVerifySelectionValue in
        /// LoadVerifySelectionSettings. It is compared here with the server dictionary entry.
        /// </summary>
        private bool IsVerifySelectionSettingsChanged()
        {
            if (IsValueChanged(true, "VerifySelectionDuration"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads InteractiveBackup.txt from the application folder. Content equal to ONECHAR means
        /// a backup is running, so the method returns false. If the read reports failure, the
        /// backup counts as completed. An exception counts as still running.
        /// </summary>
        private bool IsInteractiveBackupCompleted()
        {
            string sValue = string.Empty;
            try
            {
                if (objUtil.File_ReadLineAll(GlobalOp.sAppPath, "InteractiveBackup.txt", false,
                                             Encoding.UTF8, 0, ref sValue))
                {
                    if (sValue == ONECHAR) // backup is running
                        return false;
                    else
                        return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("IsInteractiveBackupCompleted: " + ex.Message);
                return false;
            }
        }

        #region Load VerifySelection Settings
        /// <summary>
        /// The user name is read first because the server INI sits in a per-user folder; an empty
        /// name is only traced and then used as is. The duration is H:M:S and is shown in the first
        /// part that differs from ZERO. For example, "1:00:00" gives spinner 1 with combo index 0,
        /// "0:45:00" gives 45 with index 1, and "0:00:30" gives 30 with index 2.
        /// </summary>
        private void LoadVerifySelectionSettings()
        {
            string sVerifySelectionDuration = string.Empty;
            try
            {
                string sReadValue = string.Empty;
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI,
                                                    ELMERAIDRIVE, "UserName", ref sReadValue);
                if (String.IsNullOrEmpty(sReadValue) == true)
                {
                    objUtil.Write_Trace("Settings: Failed to read userName from file.");
                }
                g_strUserName = sReadValue;
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + g_strUserName + "\\",
                                                    IBWINSERVERINI, ELMERAIDRIVE, "VerifySelectionDuration", ref sVerifySelectionDuration);

                if (string.IsNullOrEmpty(sVerifySelectionDuration))
                {
                    sVerifySelectionDuration = "1:00:00";
                }

                // separate sVerifySelectionDuration value based on ':'
                string[] arrVerifySelectionValues = sVerifySelectionDuration.Split(':');


                // A duration with fewer than three parts, or a non-numeric part, throws here or on
                // the next two lines. The catch only traces it, so the controls and the snapshot
                // stay as they were.
                int iHours = Convert.ToInt32(arrVerifySelectionValues[0]);
                int iMinutes = Convert.ToInt32(arrVerifySelectionValues[1]);
                int iSeconds = Convert.ToInt32(arrVerifySelectionValues[2]);
                
                // A duration whose parts are all below one is replaced with "1:00:00" and written
                // back to the server profile.
                if (iHours < ONE && iMinutes < ONE && iSeconds < ONE)
                {
                    sVerifySelectionDuration = "1:00:00"; // Default Value of 1h for all duration zero values
                    objUtil.WriteUserServerProfile("VerifySelectionDuration", "1:00:00", g_strUserName);
                    arrVerifySelectionValues = sVerifySelectionDuration.Split(':');
                    // Only the hours are re-parsed. Minutes and seconds keep their earlier values,
                    // and the new hour value of 1 selects the hours branch below.
                    iHours = Convert.ToInt32(arrVerifySelectionValues[0]);
                }
                if (iHours != ZERO)
                {
                    
                    UpDownVerifySelection.Value = Convert.ToDecimal((arrVerifySelectionValues[0]));
                    ComboVerifySelection.SelectedIndex = 0;
                    // The picker gets today's date, with the second and third duration parts
                    // passed as its hour and minute. With "1:00:00" that is 00:00 today.
                    DTPickerVerifySelection.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt32(arrVerifySelectionValues[1]), Convert.ToInt32(arrVerifySelectionValues[2]), 0);

                }
                else if (iMinutes != ZERO)
                {
                    
                    UpDownVerifySelection.Value = Convert.ToDecimal((arrVerifySelectionValues[1]));
                    ComboVerifySelection.SelectedIndex = 1;

                }
                else if (iSeconds != ZERO)
                {
                    
                    UpDownVerifySelection.Value = Convert.ToDecimal((arrVerifySelectionValues[2]));
                    ComboVerifySelection.SelectedIndex = 2;

                }
                // The snapshot entry is recorded after the controls are set.
                // IsVerifySelectionSettingsChanged later compares it with the server value.
                AddToBriveDorInitialSettings("VerifySelectionDuration", PrepareVerifySelectionValue());
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }
        #endregion
        #endregion
    }
}
