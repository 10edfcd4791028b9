/*
 * Loads the saved backup preferences from the shared and per-user profile INI files into the
 * Settings controls, and records each loaded value with AddToBriveDorInitialSettings as the
 * starting state. Some missing values are written back to the profiles as defaults.
 * LoadPreferences reads each setting in turn and lays out panels based on the user type, account
 * type and dedup server flag, calling HideCachePath, ReadEncFromOldFileAndWriteToNewFile and
 * EnableDisableCDP along the way. RSyscUserSettings adds or removes the encryption panel for rsync
 * users. ReloadExcludeItems rebuilds the three exclusion dictionaries from the checked state of
 * the exclusion list views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Linq.Expressions;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Win32;
using System.Text;
using System.Web; 

using IDComponent;
using IDComponent.Utility;
using UserControls.Utility;

namespace UserControls
{
    public partial class Settings : UserControl
    {
        /// <summary>
        /// Reads each saved preference, sets the matching control, and records the loaded value
        /// with AddToBriveDorInitialSettings as the starting state. Several branches also write
        /// defaults back to the profile files. The whole body is in one try block, so the first
        /// failure (for example, a non-numeric value in a Convert call) stops every later setting
        /// from loading; the failure is only traced.
        /// </summary>
        private void LoadPreferences()
        {
            
            try
            {
                // These locals are shared by many reads below; sTemp and sNo are reset to empty
                // before most reads, so a check never acts on the previous setting's value when a
                // read leaves the ref argument unchanged.
                string sNo = string.Empty;
                string sTemp = string.Empty;
                string sReadbuffer = String.Empty;
                int val = 0;
                txtMapPassword.UseSystemPasswordChar = true;

                pnlKnowMore.Visible = false;

                //get Username into global varible
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sTemp);
                // g_strUserName must be set here, before any per-user read, because the later
                // per-user paths are built as sAppPath + IBCOMMON + "\\" + user name + "\\".
                g_strUserName = sTemp;

                string strResult = string.Empty;
                // The Install value is compared, ignoring case, with the current profile name
                // after StripSpecialChars. For example, Install "Work" with profile "work" keeps
                // the allow-for-profile panel in pnlOptions. An empty or different value removes
                // the panel.
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Install", ref strResult);
                if (!string.IsNullOrEmpty(strResult))
                {
                    if(strResult.ToLowerInvariant() == Util.StripSpecialChars(Util.GetCurrentProfilename()).ToLowerInvariant())
                        pnlOptions.Controls.Add(flowPanelAllowBriveDorForProfile);
                    else
                        pnlOptions.Controls.Remove(flowPanelAllowBriveDorForProfile);
                }
                else
                {
                    pnlOptions.Controls.Remove(flowPanelAllowBriveDorForProfile);
                }
                

                //load cdp frequency combo items
                cmbCDPFreq.SelectedIndexChanged -= cmbCDPFreq_SelectedIndexChanged;
                // The SelectedIndexChanged handler is detached while the items load and the MPC
                // name is filled in, so cmbCDPFreq_SelectedIndexChanged does not run during
                // loading; it is reattached just after.
                LoadCDPFrequencyComboItems();
                txtMPCName.Text = objUtil.GetCompName(g_strUserName);
                cmbCDPFreq.SelectedIndexChanged += cmbCDPFreq_SelectedIndexChanged;

                //get temp path
                sTemp = string.Empty;
                // The cache path comes from the per-user OPENFILEPATH file, with StripNull applied
                // before the value is shown.
                objUtil.Read_File(sAppPath + IBCOMMON + "\\" + g_strUserName + "\\", OPENFILEPATH, ref sTemp);
                txtVSStemppath.Text = Util.StripNull(sTemp);

                // A blank path falls back to GlobalOp.sAppPath. The same fallback applies when the
                // stored path equals LocalApplicationData + "\\" + strPortable with its spaces
                // removed. That comparison is lower-case, with the stored path's trailing
                // backslashes trimmed, so "...\Local\AB\" matches when strPortable is "A B".
                if (string.IsNullOrWhiteSpace(txtVSStemppath.Text))
                {
                    txtVSStemppath.Text = GlobalOp.sAppPath;
                }
                else if(txtVSStemppath.Text.Trim().ToLowerInvariant().TrimEnd('\\') == (Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) 
                    + "\\"+strPortable.Replace(" ",string.Empty).Trim())
                    .ToLowerInvariant())
                {
                    txtVSStemppath.Text = GlobalOp.sAppPath;
                }

                // The starting values are recorded after any fallback, so they match what the
                // controls show. MPCNAME is recorded again later, in the mirror branch, with that
                // branch's name.
                AddToBriveDorInitialSettings("OPENFILEPATH", txtVSStemppath.Text);

                AddToBriveDorInitialSettings("MPCNAME", txtMPCName.Text.Trim());

                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPCHECKED", ref sTemp);

                // CDP counts as on only when the stored value is "1" and the user is not an rsync
                // user. Rsync users always take the off branch, whatever is stored.
                if (sTemp.Trim() == "1" && !Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    chkCDP.Checked = true;
                    string strOutString = string.Empty;
                    objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPFREQ", ref strOutString);
                    // A missing CDPFREQ is written back as "Real-time", so later loads find a
                    // value and match it against the frequency dictionary.
                    if (String.IsNullOrEmpty(strOutString))
                    {
                        strOutString = "Real-time";
                        objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPFREQ", strOutString);                        
                    }
                    // The dictionary maps display text (Key) to stored value (Value), and the
                    // match ignores case. If no entry matches, FirstOrDefault returns a default
                    // pair whose Key is null, and that null is what goes into cmbCDPFreq.Text.
                    var kvpItem = dictCDPFrequencyItems.FirstOrDefault<KeyValuePair<string, string>>(item => string.Compare(item.Value, strOutString, true) == 0);
                    string freqToDisplay = kvpItem.Key;
                    
                    if (!string.IsNullOrEmpty(strOutString))
                        cmbCDPFreq.SelectedIndex = -1;

                    cmbCDPFreq.Text = freqToDisplay;
                    cmbCDPFreq.Enabled = true;
                    lblCDPFreq.Enabled = true;
                    // The non-localized stored value is recorded, not the display text.
                    AddToBriveDorInitialSettings("CDPFREQ", strOutString);
                }
                else
                {
                    chkCDP.Checked = false;
                    // When CDP is off, the combo shows the localized real-time label, while the
                    // non-localized "Real-time" is passed both to AddToBriveDorIniDict and to the
                    // initial settings.
                    cmbCDPFreq.Text = LocalizationUtility.GetLocalizationString("CMB_FREQ_ITEM_REALTIME");
                    AddToBriveDorIniDict("CDPFREQ", "Real-time");
                    AddToBriveDorInitialSettings("CDPFREQ", "Real-time");
                }

                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "USEVSS", ref sTemp);

                // USEVSS defaults to on when empty. Only an explicit value other than "1" disables
                // the cache path box and its browse button.
                if (string.IsNullOrEmpty(sTemp) || sTemp == "1")
                {
                    chkVSSforOPenfiles.Checked = true;
                    txtVSStemppath.Enabled = true;
                    btnVSStemppath.Enabled = true;
                    AddToBriveDorInitialSettings("USEVSS", "1");
                }
                else
                {
                    chkVSSforOPenfiles.Checked     = false;
                    txtVSStemppath.Enabled         = false;
                    btnVSStemppath.Enabled         = false;
                    AddToBriveDorInitialSettings("USEVSS", "0");
                }
                

                //alert only for scheduler failure alert
                objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SchAlert", "1");
                AddToBriveDorInitialSettings("SchAlert", "1");

                //number of days to notify
                sNo = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "NoofDays", ref sNo);
                
                // An empty value gives 0, which the clamp below turns into 1. Convert.ToUInt16
                // throws for non-numeric, negative or over-65535 text, and the outer catch then
                // ends the whole load.
                if (sNo == "")
                { val = 0; }
                else
                {
                    val = Convert.ToUInt16(sNo);
                }
                // The notify days are clamped to 1..30. For example, 7 stays 7, 45 becomes 30, and
                // 0 or empty becomes 1.
                if (val > 0 && val <= 30)
                {
                    UpDnNotify.Value = val;
                }
                else if (val > 30)
                {
                    UpDnNotify.Value = 30;
                }
                else if (val<1)
                {
                    UpDnNotify.Value = 1;
                }

                // The up-down is enabled only when chk7DaysAlert is already checked and the
                // scheduled-backup failure alert is not locked.
                if (chk7DaysAlert.Checked)
                {
                    if (!prefLockSettings_Instance.IsSchBkpFailureAlertLocked)
                    {
                        UpDnNotify.Enabled = true;
                    }
                    else
                    {
                        UpDnNotify.Enabled = false;
                    }
                }
                else
                {
                    UpDnNotify.Enabled = false;
                }
                // The clamped value is recorded, not the stored one, so a stored "45" is recorded
                // as "30".
                AddToBriveDorInitialSettings("NoofDays", Convert.ToUInt16(UpDnNotify.Value).ToString());

                //percentage of failure selected in the UI
                sNo = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "FailPercentValue", ref sNo);
                
                if (string.IsNullOrEmpty(sNo))
                { val = 0; }
                else
                {
                    val = Convert.ToUInt16(sNo);
                }
                // The failure percent keeps 1..10 and clamps larger values to 10, while 0 or empty
                // becomes the default 5. Here 0 does not clamp to 1.
                if (val > 0 && val <= 10)
                {
                    UpDnFailPerc.Value = val;
                }
                else if (val > 10)
                {
                    UpDnFailPerc.Value = 10;
                }
                else
                {
                    UpDnFailPerc.Value = 5;
                }

                
                if (chkFailPerc.Checked)
                {
                    UpDnFailPerc.Enabled = true;
                }
                else
                {
                    UpDnFailPerc.Enabled = false;
                }

                // The default is written back only when nothing usable was stored (val 0). A
                // clamped value above 10 is shown as 10 but is not written back.
                if (val == 0)
                {
                    objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "FailPercentValue", Convert.ToUInt16(UpDnFailPerc.Value).ToString());
                }
                AddToBriveDorInitialSettings("FailPercentValue", Convert.ToUInt16(UpDnFailPerc.Value).ToString());

                //whether to use optimize nw resource or not
                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ISNETWORKRESOURCEOPTIMISED", ref sTemp);
                
                // Here and in the next few settings only an exact "1" (after Trim) turns the
                // option on; empty or any other text turns it off.
                if (sTemp.Trim() == "1")
                {
                    chkoptintwrk.Checked = true;
                    AddToBriveDorInitialSettings("ISNETWORKRESOURCEOPTIMISED", "1");
                }
                else
                {
                    chkoptintwrk.Checked = false;
                    AddToBriveDorInitialSettings("ISNETWORKRESOURCEOPTIMISED", "0");
                }

                //checking shut down or not                
                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SHUTDOWN", ref sTemp);
                
                if (sTemp.Trim() == "1")
                {
                    chkshutdown.Checked = true;
                    AddToBriveDorInitialSettings("SHUTDOWN", "1");
                }
                else
                {
                    chkshutdown.Checked = false;
                    AddToBriveDorInitialSettings("SHUTDOWN", "0");
                }
                //Restore location
                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "RESTORELOC", ref sTemp);

                if (sTemp.Trim() == "1")
                {
                    chkRestoreDest.Checked = true;
                    AddToBriveDorInitialSettings("RESTORELOC", "1");
                }
                else
                {
                    chkRestoreDest.Checked = false;
                    AddToBriveDorInitialSettings("RESTORELOC", "0");
                }
                //Ignore Protection errors
                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "IGNOREPROTECTIONERRORS", ref sTemp);

                // IGNOREPROTECTIONERRORS defaults to on when empty.
                if (string.IsNullOrEmpty(sTemp) || sTemp.Trim() == "1")
                {
                    chkIgnoreErrors.Checked = true;
                    AddToBriveDorInitialSettings("IGNOREPROTECTIONERRORS", "1");
                }
                else
                {
                    chkIgnoreErrors.Checked = false;
                    AddToBriveDorInitialSettings("IGNOREPROTECTIONERRORS", "0");
                }

                sTemp = string.Empty;

                objUtil.ReadUserProfile(sAppPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MULTIENGINE", ref sTemp);

                // The default is on here: only "0" turns multi-engine off, and empty or any other
                // value checks it.
                if (sTemp.Trim() == "0")
                {
                    chkMultiEngine.Checked = false;
                    AddToBriveDorInitialSettings("MULTIENGINE", "0");
                }
                else
                {
                    chkMultiEngine.Checked = true;
                    AddToBriveDorInitialSettings("MULTIENGINE", "1");
                }

                //Sleep mode options
                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SLEEPMODE", ref sTemp);

                // When sleep mode is on, the do-not-sleep box is forced checked and disabled, and
                // SLEEPMODEATBACKUP is written as "1". When it is off, the box is re-enabled but
                // its checked state and stored value are left alone.
                if (sTemp.Trim() == "1")
                {
                    chkSleepMode.Checked = true;
                    AddToBriveDorInitialSettings("SLEEPMODE", "1");
                    checkBoxdntslp.Checked = true;
                    checkBoxdntslp.Enabled = false;
                    objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SLEEPMODEATBACKUP", "1");
                }
                else
                {
                    chkSleepMode.Checked = false;
                    checkBoxdntslp.Enabled = true;
                    AddToBriveDorInitialSettings("SLEEPMODE", "0");
                }
                //Consider Battery Level
                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ConsiderBatteryLevel", ref sTemp);

                // With "1", the Power value is parsed, and TryParse leaves 0 when the text is not
                // a number. With an empty value, the defaults "0" and "" are written and 20 is
                // shown. Any other value, such as "0", leaves both controls unchanged. This
                // setting is never recorded with AddToBriveDorInitialSettings.
                if (sTemp == "1")
                {
                    checkBoxpowerstat.Checked = true;
                    string tempval = "";
                    objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Power", ref tempval);
                    int NoBattPer = 0;
                    int.TryParse(tempval, out NoBattPer);
                    numericUpDownPower.Value = NoBattPer;
                }
                else if(string.IsNullOrEmpty(sTemp))
                {
                    objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ConsiderBatteryLevel", "0");
                    objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Power", "");

                    checkBoxpowerstat.Checked = false;
                    numericUpDownPower.Value = 20;
                }

                //Single Profile option
                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SingleProfile", ref sTemp);

                if (!string.IsNullOrEmpty(sTemp))
                {
                    // SingleProfile holds profile names separated by "<<". The box is checked when
                    // the stripped current profile name is in the list, ignoring case:
                    // "Home<<Work" with current profile "work" checks it. A value made only of
                    // separators gives an empty array, and then neither the box nor the starting
                    // state is set.
                    string[] profiles = sTemp.Split(new string[] { "<<" }, StringSplitOptions.RemoveEmptyEntries);
                    if (profiles.Count() > 0)
                    {
                        if (profiles.Any(k => k.ToLowerInvariant() == Util.StripSpecialChars(Util.GetCurrentProfilename()).ToLowerInvariant()))
                        {
                            chkMultiProfile.Checked = true;
                            AddToBriveDorInitialSettings("MultiProfile", "1");
                        }
                        else
                        {
                            chkMultiProfile.Checked = false;
                            AddToBriveDorInitialSettings("MultiProfile", "0");
                        }
                    }
                }
                else
                {
                    chkMultiProfile.Checked = false;
                    AddToBriveDorInitialSettings("MultiProfile", "0");
                }
                                
                //Auto Update Settings
                string sCurrentDate = string.Empty, sVal = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AutoUpdateDate", ref sCurrentDate);

                // An AutoUpdateDate of "-1" turns auto update off, clears the date and writes
                // status "0". Otherwise an empty status means on, and the conditional expression
                // below comes down to sVal == "1".
                if (!string.IsNullOrEmpty(sCurrentDate) && sCurrentDate == "-1")
                {
                    chkEnableAutoUpdate.Checked = false;
                    objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AutoUpdateDate", string.Empty);
                    objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AutoUpdateStatus", "0");
                }
                else
                {
                    objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AutoUpdateStatus", ref sVal);

                    if (string.IsNullOrEmpty(sVal))
                        chkEnableAutoUpdate.Checked = true;
                    else
                        chkEnableAutoUpdate.Checked = (sVal == "1" ? "1" : "0") == "0" ? false : true;
                }

                // The starting state is taken from the checkbox after either branch, so it
                // reflects the defaults applied above.
                AddToBriveDorInitialSettings("AutoUpdateStatus", chkEnableAutoUpdate.Checked ? "1" : "0");

                // Multi profile related code added - Sep 2013 - Start
                string profileName = Util.StripSpecialChars(Util.GetCurrentProfilename());
                // The help icon is positioned after the text changes, so it sits 4 pixels right of
                // the checkbox's new right edge.
                chkMultiProfile.Text = string.Format(LocalizationUtility.GetLocalizedMessage("CHKMULTIPROFILE"), Util.ProductName, profileName);
                pictMultiProfileHelp.Left = chkMultiProfile.Right + 4;
                // Multi profile related code added - Sep 2013 - End
                
                //NetworkResourceOption                
                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOPAUSECHECK", ref sTemp);
                // A missing AUTOPAUSECHECK is treated as "0", and that defaulted value is
                // recorded.
                if (string.IsNullOrEmpty(sTemp))
                {
                    sTemp = "0";
                }
                
                AddToBriveDorInitialSettings("AUTOPAUSECHECK", sTemp);
                if (sTemp == "1")
                {
                    chkbandwidth.Checked = true;
                    sNo = string.Empty;
                    lblBW1.Text = LocalizationUtility.GetLocalizedMessage("PC_IN_USE");
                    // In pause mode the bandwidth values come from the AUTOPAUSE section, not
                    // ELMERAIDRIVE. The defaults are 25 for BANDWIDTH, 100 for BANDWIDTHPAUSE and
                    // 100 for PCNOTINUSE.
                    objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTH", ref sNo);
                    
                    if (sNo == "")
                    { val = 25; }
                    else
                    {
                        val = Convert.ToUInt16(sNo);
                    }
                    sliderBandwidth.Value = val;

                    sNo = string.Empty;
                    objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", ref sNo);
                    if (sNo == "")
                    { val = 100; }
                    else
                    {
                        val = Convert.ToUInt16(sNo);
                    }
                    sliderBandwidth.Value = Convert.ToUInt16(val);

                    // val holds the BANDWIDTHPAUSE number at this point, whether it was read or
                    // defaulted.
                    AddToBriveDorInitialSettings("BANDWIDTHPAUSE", val.ToString());

                    sNo = string.Empty;
                    objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "PCNOTINUSE", ref sNo);
                    if (sNo == "")
                    { val = 100; }
                    else
                    {
                        val = Convert.ToUInt16(sNo);
                    }

                    Sliderpause.Value = Convert.ToUInt16(val);

                    AddToBriveDorInitialSettings("PCNOTINUSE", val.ToString());
                }
                else
                {
                    // In throttle mode the pause slider and its labels are hidden, and BANDWIDTH
                    // is read from the ELMERAIDRIVE section with a default of 100.
                    chkbandwidth.Checked     = false;
                    Sliderpause.Visible    = false;
                    lblPause.Visible       = false;
                    lblBW2.Visible         = false;
                    lblBW1.Text            = LocalizationUtility.GetLocalizedMessage("THROTTLEVALUE");
                    sNo                    = string.Empty;
                    objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BANDWIDTH", ref sNo);
                    
                    if (sNo == "")
                    { val = 100; }
                    else
                    {
                        val = Convert.ToUInt16(sNo);
                    }
                    
                    // The raw string is recorded, so an unset value is recorded as empty while the
                    // slider shows 100.
                    AddToBriveDorInitialSettings("BANDWIDTH", sNo);
                    sliderBandwidth.Value = val;
                }
                
                // Both percentage labels are refreshed after either branch, from whatever the
                // sliders now hold.
                lablBandWidth.Text = sliderBandwidth.Value + "%";
                lblPause.Text = Sliderpause.Value + "%";
                EnableDisableCDP(false, g_strUserName);
                pnlKnowMore.Visible = false;
                UpdateEncryptionSettings();

                //Assigning the encryption details to text box.
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref sTemp);
                // For this account type, a missing new key file is first filled from synctemp.txt.
                // ENCON and the key are read only if the new file exists after that step;
                // otherwise encryption shows as off, with empty, editable key boxes.
                if (sTemp == "BRABERIX")
                {
                    if (!System.IO.File.Exists(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\" + "ibwtemptxt"))                    
                        ReadEncFromOldFileAndWriteToNewFile(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\", "synctemp.txt", "ibwtemptxt");
                    
                    if (System.IO.File.Exists(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\" + "ibwtemptxt"))
                    {
                        sTemp = string.Empty;
                        objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref sTemp);

                        if (sTemp.Trim() == "1")
                        {
                            chkEncryption.Checked = true;
                            AddToBriveDorInitialSettings("ENCON", "1");
                        }
                        else
                        {
                            chkEncryption.Checked = false;
                            AddToBriveDorInitialSettings("ENCON", "0");
                        }

                        sTemp = string.Empty;
                        objUtil.Read_File(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\", @"\ibwtemptxt", ref sTemp);

                        // The stored key is decrypted with Util.DecryptPwd and put into both key
                        // boxes, which restore uses for verification.
                        sTemp = Util.DecryptPwd(sTemp);

                        //load enc key in control, used for verification in restore
                        txtEncKey.Text = txtChfEncKey.Text = sTemp;
                    }
                    else
                    {
                        chkEncryption.Checked = false;
                        AddToBriveDorInitialSettings("ENCON", "0");
                        txtEncKey.Text = txtChfEncKey.Text = string.Empty;
                        txtEncKey.Enabled = txtChfEncKey.Enabled = true;
                    }

                    // For this account type MIRROR is forced to "1" in the profile, so the MIRROR
                    // read below always takes the mirror branch.
                    objUtil.WriteUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", "1");
                    AddToBriveDorInitialSettings("MIRROR", "1");
                }

                sTemp = string.Empty;
                objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref sTemp);

                // MIRROR defaults to mirror mode when empty. Mirror mode shows the computer name
                // in upper case, selects index 0 and allows the MPC name to be edited. The other
                // mode selects index 1 and shows the first line of the BACKUP_LOCATION file in
                // normal case, falling back to the computer name. It also calls EnableDisableCDP
                // with true instead of false.
                if (string.IsNullOrEmpty(sTemp) || sTemp == "1")
                {
                    AddToBriveDorInitialSettings("MIRROR", "1");
                    sTemp = string.Empty;

                    sTemp = string.Empty;
                    sTemp = objUtil.GetCompName(g_strUserName).Trim();
                    txtMPCName.Text = sTemp.Trim().ToUpper();
                    cmbMirrRel.SelectedIndex = 0;
                    _NoMirrorPath = false;
                    AddToBriveDorInitialSettings("MPCNAME", txtMPCName.Text.Trim());

                    EnableDisableCDP(false, g_strUserName);
                    IsMPCEditable = true;
                }
                else
                {
                    AddToBriveDorInitialSettings("MIRROR", "0");
                    IsMPCEditable = false;
                    string sBackupLocation = string.Empty;
                    objUtil.Read_File_Line(sAppPath + IBCOMMON + "\\" + g_strUserName + "\\", BACKUP_LOCATION, ref sBackupLocation);

                    if (!string.IsNullOrEmpty(sBackupLocation))
                    {
                        txtMPCName.CharacterCasing = CharacterCasing.Normal;
                        txtMPCName.Text = sBackupLocation.Trim();
                    }
                    else
                    {
                        txtMPCName.Text = objUtil.GetCompName(g_strUserName);
                    }
                        
                    cmbMirrRel.SelectedIndex = 1;
                    _NoMirrorPath = true;
                    AddToBriveDorInitialSettings("MPCNAME", txtMPCName.Text.Trim());

                    EnableDisableCDP(true, g_strUserName);
                    IsMPCEditable = false;
                }

                //
                // Force mouse click event to show opened encryption tab UI
                //
                pnlEncryptionContents.Show();
                // The click handler is called directly with null sender and args, so it must not
                // depend on either of them.
                cstBtnEncryption_Click(null, null);

                string sDrive = string.Empty;
                string bShowCachePath = string.Empty;
                
                //Read from file, which indicates if it is a new cygwin - We don't need Cache path options for new cygwin as done in CRON
                objUtil.ReadUserProfile(sAppPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "IsNewCygWin", ref sDrive);
                objUtil.ReadUserProfile(sAppPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ISNEWOPENFILEBACKUP", ref bShowCachePath);
                // The cache path row is hidden only when IsNewCygWin is "1", ISNEWOPENFILEBACKUP
                // is anything but "0" (empty counts), and the user is not an rsync user.
                if (sDrive == "1" && bShowCachePath != "0" && !Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    HideCachePath(true);
                }
                else
                {
                    HideCachePath(false);
                }

                // Verify dedupe block during
                if (UtilDedup.Instance.IsDedupServer)
                {
                    // The verify handlers are called with null arguments so the dependent controls
                    // match the loaded verify settings before the combo text is set to "Daily".
                    LoadVerifySelectionSettings();
                    ComboVerifySelection_SelectedIndexChanged(null, null);
                    UpDownVerifySelection_ValueChanged(null, null);
                    DTPickerVerifySelection_ValueChanged(null, null);
                    ComboVerifySelection.Text = "Daily";
                    chkCDP.Visible = fpnl_CDP2.Visible = false;
                    fpnl_VerifySelection.Visible = true;
                    fpnlStartAutoBkp.Hide();
                    fpnl_CDP2.Visible = chkCDP.Visible = true;
                    // Start/Stop AutoBackup
                    sNo = string.Empty;
                    decimal defVal = 1;
                    objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AUTO_BKP_ENABLED", ref sNo);
                    // Auto backup counts as enabled when the value is empty or "1", and the
                    // starting state is recorded to match the checkbox. When the value is empty,
                    // defaults are also written to the server profile.
                    if (string.IsNullOrEmpty(sNo) || sNo == "1")
                    {
                        chkStartAutoBkp.Checked = true;
                        AddToBriveDorInitialSettings("AUTO_BKP_ENABLED", "1");
                        if (string.IsNullOrEmpty(sNo))
                        {
                            objUtil.WriteUserServerProfile("AUTO_BKP_ENABLED", "1", g_strUserName);
                            objUtil.WriteUserServerProfile("AUTO_BKP_INTERVAL", "15", g_strUserName);
                        }
                    }
                    else
                    {
                        AddToBriveDorInitialSettings("AUTO_BKP_ENABLED", "0");
                        chkStartAutoBkp.Checked = false;
                    }

                    // The interval box is editable only while auto backup is checked.
                    UpDnStartAutoBkpInMinutes.Enabled = chkStartAutoBkp.Checked;

                    // Auto backup interval
                    sNo = string.Empty;
                    objUtil.ReadUserProfile(sAppPath + IBCOMMON + "\\" + g_strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AUTO_BKP_INTERVAL", ref sNo);
                    // When no interval is stored, the up-down gets defVal's starting value of 1. A
                    // non-numeric value makes Convert.ToInt32 throw into the outer catch.
                    if (!String.IsNullOrEmpty(sNo))
                    {
                        defVal = Convert.ToInt32(sNo);
                    }

                    UpDnStartAutoBkpInMinutes.Value = defVal;
                    AddToBriveDorInitialSettings("AUTO_BKP_INTERVAL", defVal.ToString());
                }
                else
                {
                    // On servers without dedup, the auto-backup and verify panels are hidden and
                    // the CDP controls are shown.
                    fpnlStartAutoBkp.Hide();
                    fpnl_CDP2.Visible = chkCDP.Visible = true;
                    fpnlStartAutoBkp.Visible = fpnl_VerifySelection.Visible = false;
                }

                //Multiengine backup
                //For Rsync user when both peer to peer and multi engine backup are off we need to re-arrange the multiprofile section
                if (AppID == "4")
                {
                    if (Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    {
                        chkMultiEngine.Visible = false;
                        pictMultiEngineHelp.Visible = false;
                        flowPanelAllowBriveDorForProfile.Top = chkMultiEngine.Top - 7;
                        pnlOptions.Height = flowPanelAllowBriveDorForProfile.Bottom + 7;
                    }
                    else if (!(chkMultiEngine.Visible))
                    {
                        chkMultiEngine.Visible = true;
                        pictMultiEngineHelp.Visible = true;
                        flowPanelAllowBriveDorForProfile.Top = chkMultiEngine.Bottom + 5;
                        pnlOptions.Height = flowPanelAllowBriveDorForProfile.Bottom + 7;
                    }
                }

                string sThrottleValue = "";
                objUtil.ReadUserProfile(sAppPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CPUTHROTTLE", ref sThrottleValue);
                // A stored throttle value is applied to the track bar and label as "N%". When none
                // is stored, "100" is recorded but the track bar is left as it is.
                if (!String.IsNullOrEmpty(sThrottleValue))
                {
                    trackBarCPUThrottle.Value = Convert.ToInt32(sThrottleValue);
                    lblThrottlePercentage.Text = string.Format("{0}", trackBarCPUThrottle.Value) + "%";
                    AddToBriveDorInitialSettings("CPUTHROTTLE", sThrottleValue);
                }
                else
                {
                    AddToBriveDorInitialSettings("CPUTHROTTLE", "100");
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is traced, and no control is reset, so settings
                // loaded before the failure stay set while later ones keep their previous state.
                objUtil.Write_Trace("Error in Settings.LoadPreferences: " + ex.Message);
            }
            return;
        }

        private void HideCachePath(bool isnewcygwin)
        {
            // Hiding the cache path row shrinks pnlOpenFile from 89 to 51 pixels, so the 38-pixel
            // gap closes. Showing the row restores 89.
            if (isnewcygwin)
            {
                //Hide cache path
                flowLayoutPanel14.Visible = false;
                pnlOpenFile.Height = 51;
            }
            else
            {
                //Show Cache Path
                flowLayoutPanel14.Visible = true;
                pnlOpenFile.Height = 89;
            }
        }

        private void RSyscUserSettings()
        {
            try
            {
                // The encryption panel is in fpnl_OuterPanel only for rsync users and is removed
                // for everyone else. Any exception is ignored.
                if (Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    fpnl_OuterPanel.Controls.Add(pnlEncryption);
                else
                    fpnl_OuterPanel.Controls.Remove(pnlEncryption);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Copies the key text from the old file to the new one, written as UTF-16
        /// (Encoding.Unicode). The old file is deleted only when WriteFile reports success. It
        /// returns true even when the old file is empty or the write fails, and false only when an
        /// exception is thrown.
        /// </summary>
        private bool ReadEncFromOldFileAndWriteToNewFile(string sFolderPath, string sOldEncFileName, string sNewEncFileName)
        {
            string strEncVal = string.Empty;
            try
            {

                objUtil.Read_File(sFolderPath, sOldEncFileName, ref strEncVal);
                if (!string.IsNullOrEmpty(strEncVal))
                {
                    if (objUtil.WriteFile(sFolderPath, sNewEncFileName, strEncVal, Encoding.Unicode))
                        Util.Delete(false, sFolderPath + sOldEncFileName);
                }

                return true;
            }
            catch
            {
                return false;
            }

        }
        
        /// <summary>
        /// Rebuilds three dictionaries, each mapping item text to checked state. Every full-path
        /// item goes into the first one. Partial-path items are split by ImageIndex, EXCLUDE into
        /// one dictionary and MODIFY into the other.
        /// </summary>
        private void ReloadExcludeItems()
        {
            try
            {
                dictExcludeItems.Clear();
                // ToDictionary throws on duplicate item text. The catch swallows it, leaving that
                // dictionary cleared and any later dictionaries not rebuilt.
                dictExcludeItems = lvwExclFullPath.Items.Cast<ListViewItem>().ToDictionary(item => item.Text, item => item.Checked);

                dictPartialExcludeFileItems.Clear();
                dictPartialExcludeFileItems = lvwExclPartPath.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)FileExtActions.EXCLUDE).ToDictionary(item => item.Text, item => item.Checked);

                dictPartialExcludeFolderItems.Clear();
                dictPartialExcludeFolderItems = lvwExclPartPath.Items.Cast<ListViewItem>().Where(item => item.ImageIndex == (int)FileExtActions.MODIFY).ToDictionary(item => item.Text, item => item.Checked);
            }
            catch { }
        }
    }
}
