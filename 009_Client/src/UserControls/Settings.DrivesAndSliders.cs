/*
 * Builds the mapped-drive, exclusion-list, language, bandwidth and power parts of the settings
 * control. Mapped drives come from IDMappedDrives.txt, from live network drives and from the
 * registry, and land in arrMapDetails. The drive combo box, the authentication checkbox and the
 * credential boxes then edit that list by selected index, and SaveMapDriveDetails writes it back
 * to the file; arrMapInitDetails mirrors the list after each load or save. Slider, checkbox and
 * power handlers turn control state into key/value pairs for AddToBriveDorIniDict and
 * AddToBriveDorServerIniDict, reading stored ini values when the auto-pause mode flips. Language
 * changes pass through a prompt, the ini file, the UI culture and a TCP message, and
 * isChangeLanguageLoading silences the selection events the code raises itself.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Mail;
using System.Threading;
using Microsoft.Win32;
using IDComponent.Utility;
using IDComponent.Utility.UNC;
using IDComponent.TCP;
using UserControls.Utility;
using AdvanceBackup;
using IDComponent.Localization;

namespace UserControls
{
    public partial class Settings : UserControl
    {
        /// <summary>
        /// Merges the saved drive file with what is connected now, parses each item line as XML
        /// into arrMapDetails, fills the combo box, and rewrites the file so it holds only drives
        /// that are still connected. Any exception stops the load where it happened and is only
        /// traced.
        /// </summary>
        private void LoadMapDriveDetails()
        {
            string sPath = string.Empty, sDetails = string.Empty, sUserName = string.Empty, sPassword = string.Empty, sUNCPassword = string.Empty;
            MapDetails objDetails = new MapDetails();
            IDComponent.Utility.UNC.UncUtil ucu = new IDComponent.Utility.UNC.UncUtil( GlobalOp.sLogPath, FILEPATHNAME);
            string authPassword = string.Empty;
            try
            {
                cmbMapDriveList.Items.Clear();
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, FILEPATHNAME);
                sPath = GlobalOp.sLogPath + IBCOMMON + "\\IDMappedDrives.txt";
                // When the file is missing, sDetails stays empty and only live drives and registry
                // entries feed the list.
                if (File.Exists(sPath)) objUtil.Read_File(GlobalOp.sLogPath + IBCOMMON + "\\", "IDMappedDrives.txt", ref sDetails);

                DriveInfo[] allDrives = DriveInfo.GetDrives();
                string sAllDrives = string.Empty;
                List<string> lstPhysicalDrives = new List<string>();
                string sPassword_ = string.Empty;
                // get physical drive list
                foreach (DriveInfo d in allDrives)
                {
                    // Only network drives are considered, and their names look like "Z:\".
                    // lstPhysicalDrives later decides which file entries survive.
                    if (d.DriveType == DriveType.Network)
                    {
                        sAllDrives += d.ToString() + "\n";
                        lstPhysicalDrives.Add(d.Name);
                        //Add to IDMappedDrives.txt 
                        if (sDetails != null && !sDetails.Contains(d.Name.Substring(0, 2)))
                        {
                            // A newly seen drive gets an entry with authentication on, the current
                            // profile name and an empty password. Substring(0, 2) turns "Z:\" into
                            // "Z:". The Contains test is a plain substring search over the whole
                            // text.
                            sDetails += "\n<item drive=\"" + d.Name.Substring(0, 2) + "\" unc=\"" + ucu.GetUNCPath(d.Name.Substring(0, 2)) + "\" authunticate=\"1\" machine=\""
                                + "\" username=\"" + Util.GetCurrentProfilename()+"\" password=\"" + "\"/>";
                        }
                    }
                }

                // reading mounted drive from network using registry..
                List<string> mountedDrives = new List<string>();
                // Each subkey of Network is taken as a drive letter. HKEY_LOCAL_MACHINE is read
                // only when HKEY_CURRENT_USER yields no subkeys.
                Util.ReadSubKeysFromRegistry("HKEY_CURRENT_USER", "Network", ref mountedDrives);
                if (mountedDrives.Count <= 0)
                    Util.ReadSubKeysFromRegistry("HKEY_LOCAL_MACHINE", "Network", ref mountedDrives);
                string mountRemotePath = "";
                foreach (string drive in mountedDrives)
                {
                    // Only the first character of the subkey name is searched, anywhere in
                    // sDetails and case-sensitively. For a subkey named Z, any "Z" already in the
                    // text, including one added from DriveInfo above, skips it.
                    if (sDetails != null && sDetails.Contains(drive[0].ToString()))
                        continue;
                    // RemotePath is looked up under HKEY_CURRENT_USER first and under
                    // HKEY_LOCAL_MACHINE second.
                    object driveLocation =  Util.ReadFromRegistry("HKEY_CURRENT_USER", "Network\\" + drive[0], "RemotePath");
                    if (driveLocation != null)
                    {
                        mountRemotePath = driveLocation.ToString();
                    }
                    else
                    {
                        driveLocation = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", "Network\\" + drive[0], "RemotePath");
                        if (driveLocation != null)
                        {
                            mountRemotePath = driveLocation.ToString();
                        }
                    }
                    if (!string.IsNullOrEmpty(mountRemotePath))
                        sDetails += "\n<item drive=\"" + drive[0] + ":\" unc=\"" + mountRemotePath + "\" authunticate=\"1\" machine=\"" +
                        "\" username=\"" + Util.GetCurrentProfilename() + "\" password=\"" + "\"/>";
                }
                
                // The file holds raw & and ' (SaveMapDriveDetails unescapes them), so they must be
                // escaped before XmlReader can parse the lines. & goes first so the &apos; added
                // next is not turned into &amp;apos;. Example: \\srv\A&B becomes \\srv\A&amp;B.
                sDetails = sDetails.Replace("&", "&amp;");
                sDetails = sDetails.Replace("'", "&apos;");

                
                char[] charSeparators1 = new char[] { '\r','\n' };
                // Each item sits on its own line. Splitting on both \r and \n with empty entries
                // removed handles CRLF files and the \n separators added above.
                string[] result1 = sDetails.Split(charSeparators1, StringSplitOptions.RemoveEmptyEntries);
                // Both lists are refilled from scratch, so stale entries from an earlier load do
                // not linger.
                arrMapDetails.Clear();
                arrMapInitDetails.Clear();
                XmlReader reader;
                foreach (string str in result1)
                {
                    if (str.Contains("drive"))
                    {                       
                        // Each line is parsed as a standalone element. The single Read moves onto
                        // that element so GetAttribute can see its attributes.
                        reader = XmlReader.Create(new StringReader(str));
                        reader.Read();
                        objDetails.driveletter = reader.GetAttribute("drive");
                        // Only drives currently connected as network drives are kept. An attribute
                        // of "Z:" plus "\" matches the DriveInfo name "Z:\". Entries for
                        // disconnected drives are dropped here, and so they also leave the
                        // rewritten file.
                        if (lstPhysicalDrives.Contains(objDetails.driveletter + "\\"))
                        {
                            objDetails.sharepath = reader.GetAttribute("unc");
                            // Convert.ToUInt16 gives 0 for a missing attribute. A non-numeric
                            // value throws, which ends the whole load in the catch.
                            objDetails.authenticate = Convert.ToUInt16(reader.GetAttribute("authunticate"));
                            objDetails.username = reader.GetAttribute("username");
                            //UNC
                            authPassword = reader.GetAttribute("password");
                            // The password is stored encrypted in the file and held decrypted in
                            // memory for the password box.
                            authPassword = Util.DecryptPwd(authPassword);
                            objDetails.Password = authPassword;


                            // The same value goes into both lists, so the initial snapshot matches
                            // the working list right after loading.
                            arrMapDetails.Add(objDetails);
                            arrMapInitDetails.Add(objDetails);
                            cmbMapDriveList.Items.Add(objDetails.driveletter);
                            reader.Close();
                            reader = null;
                        }
                    }
                }
                
                // With no kept drives, the controls are left as they were and the file is not
                // rewritten.
                if (arrMapDetails.Count > 0)
                {
                    cmbMapDriveList.Enabled = true;
                    txtShareName.Enabled = true;
                    chkAuthentication.Enabled = true;

                    cmbMapDriveList.Text = arrMapDetails[0].driveletter;
                    string strDetails = string.Empty, strDetailsInit = string.Empty, strDetailsPartial = string.Empty;
                    foreach (MapDetails str in arrMapDetails)
                    {
                        // The drive attribute is normalised to letter plus colon and machine is
                        // left blank. The in-memory password is encrypted again before it is
                        // written.
                        strDetails = strDetails + "\n<item drive=\"" + str.driveletter[0] + ":\" unc=\"" + str.sharepath + "\" authunticate=\"" + str.authenticate + "\" machine=\"" + "\" username=\"" + str.username + "\" password=\"" + Util.EncryptPwd(str.Password) + "\"/>";

                    }

                    if (!string.IsNullOrEmpty(strDetails))
                    {
                        sPath = GlobalOp.sLogPath + IBCOMMON + "\\IDMappedDrives.txt";
                        // Delete followed by append acts as an overwrite. TrimStart drops the
                        // leading "\n" so the file starts with the first item.
                        Util.Delete(false, sPath);
                        objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", "IDMappedDrives.txt", strDetails.TrimStart('\n'), Encoding.Unicode);
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.LoadMapDriveDetails: " + ex.Message);
            }
        }
        /// <summary>
        /// Shows the selected drive's settings. Before that, it refreshes the share path from the
        /// live UNC mapping when the stored one no longer matches.
        /// </summary>
        private void cmbMapDriveList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sUNCPath;
            IDComponent.Utility.UNC.UncUtil ucu = new IDComponent.Utility.UNC.UncUtil( GlobalOp.sLogPath, GlobalOp.sEXEPath);
            try
            {
                MapDetails objMapDetails = arrMapDetails[cmbMapDriveList.SelectedIndex];
                string sUNCPath1 = arrMapDetails[cmbMapDriveList.SelectedIndex].sharepath;
                sUNCPath = ucu.GetUNCPath(arrMapDetails[cmbMapDriveList.SelectedIndex].driveletter);
                // The stored path is unescaped before it is compared with the live UNC path. The
                // live value is used only when it contains no colon, so a result that still
                // carries a drive letter is not taken as a share.
                if ((sUNCPath1.Replace("&amp;", "&").Replace("&apos;", "'") != sUNCPath)
                         && !sUNCPath.Contains(":"))
                {
                    objMapDetails.authenticate = 1;
                    string sPath = ucu.GetUNCPath(arrMapDetails[cmbMapDriveList.SelectedIndex].driveletter);
                    // The comparison is trimmed and case-insensitive. When the share really
                    // changed, the old credentials no longer apply: the username resets to the
                    // current profile and the password to empty.
                    if (!string.IsNullOrEmpty(sPath) && !sPath.Trim().Equals(objMapDetails.sharepath.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        objMapDetails.sharepath = sPath;
                        objMapDetails.username = Util.GetCurrentProfilename();
                        objMapDetails.Password = "";
                    }
                    // The edited entry is written back into the list so the change is kept in
                    // arrMapDetails.
                    arrMapDetails[cmbMapDriveList.SelectedIndex] = objMapDetails;
                }
                txtShareName.Text = arrMapDetails[cmbMapDriveList.SelectedIndex].sharepath;
                // The checkbox is ticked only when authenticate is 1. The username and password
                // boxes are editable only while it is ticked.
                if (arrMapDetails[cmbMapDriveList.SelectedIndex].authenticate == 1)
                    chkAuthentication.Checked = true;
                else
                    chkAuthentication.Checked = false;
                txtMapUsername.Enabled = chkAuthentication.Checked;
                txtMapPassword.Enabled = chkAuthentication.Checked;
                txtMapUsername.Text = arrMapDetails[cmbMapDriveList.SelectedIndex].username;
                txtMapPassword.Text = arrMapDetails[cmbMapDriveList.SelectedIndex].Password;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.cmbMapDriveList_SelectedIndexChanged: " + ex.Message);
            }
        }
        /// <summary>
        /// Replaces IDMappedDrives.txt with one line per entry in arrMapDetails. With an empty
        /// list, the file is just deleted. Afterwards arrMapInitDetails equals the saved list.
        /// </summary>
        private void SaveMapDriveDetails()
        {
            string strMapDetails = "";
            string sPath, strMapDetail;
            string machinePath = string.Empty;
            string mapPassword = "";
            try
            {
                sPath = GlobalOp.sLogPath + IBCOMMON + "\\IDMappedDrives.txt";
                Util.Delete(false, sPath);
                arrMapInitDetails.Clear();
                foreach (MapDetails str in arrMapDetails)
                {
                    machinePath = str.sharepath ;
                    if (!string.IsNullOrEmpty(machinePath))
                    {
                        if (machinePath.Length >= 2)
                        {
                            // The machine name is the text between the leading two characters and
                            // the next backslash. Example: \\fileserver\docs gives "fileserver".
                            // If no backslash follows, machinePath stays the full share path.
                            int index = machinePath.IndexOf(@"\",  2 );
                            if (index > 1)
                                machinePath = machinePath.Substring(2, index - 2);
                        }
                    }
                    else
                    {
                        machinePath = "";
                    }
                    mapPassword = str.Password;
                    // Passwords are encrypted on disk; LoadMapDriveDetails decrypts them again.
                    mapPassword = Util.EncryptPwd(mapPassword);
                    strMapDetail = "<item drive=\"" + str.driveletter + "\" unc=\"" + str.sharepath + "\" authunticate=\"" + string.Format("{0}", str.authenticate) +
                                                        "\" machine=\"" + machinePath + "\" username=\"" + str.username + "\" password=\"" + mapPassword + "\"/>" + Environment.NewLine;
                    // The file keeps raw & and ', and LoadMapDriveDetails re-escapes them before
                    // parsing. Unescaping here keeps values from the escaped form in the file as
                    // plain characters.
                    strMapDetail = strMapDetail.Replace("&amp;", "&");
                    strMapDetail = strMapDetail.Replace("&apos;", "'");

                    objUtil.WriteFile_Append(GlobalOp.sLogPath + IBCOMMON + "\\", "IDMappedDrives.txt", strMapDetail, Encoding.Unicode);
                    // The snapshot is rebuilt only from entries processed before any exception, so
                    // after a failure it may hold just part of the list.
                    arrMapInitDetails.Add(str);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.SaveMapDriveDetails: " + ex.Message);
            }
        }
        /// <summary>
        /// Turns authentication on or off for the selected drive. Turning it off disables the
        /// credential boxes and clears the username and password both on screen and in the entry.
        /// </summary>
        private void chkAuthentication_Click(object sender, EventArgs e)
        {
            try
            {
                if (cmbMapDriveList.Text == null)
                {
                    chkAuthentication.Checked = false;
                }
                // Returns when nothing is selected (index -1) or the index lies past the list.
                if (cmbMapDriveList.SelectedIndex < 0 || cmbMapDriveList.SelectedIndex > arrMapDetails.Count)
                    return;
                MapDetails objMapDetails = arrMapDetails[cmbMapDriveList.SelectedIndex];
                if (chkAuthentication.Checked)
                {
                    txtMapUsername.Enabled = true;
                    txtMapPassword.Enabled = true;
                    objMapDetails.authenticate = 1;
                }
                else
                {
                    txtMapUsername.Enabled = false;
                    txtMapPassword.Enabled = false;
                    txtMapPassword.Text = "";
                    txtMapUsername.Text = "";
                    objMapDetails.authenticate = 0;
                    objMapDetails.username = String.Empty;
                    objMapDetails.Password = string.Empty;
                }
                // The local copy is written back last, so the entry ends with the authenticate,
                // username and password values set in this method.
                arrMapDetails[cmbMapDriveList.SelectedIndex] = objMapDetails;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.chkAuthentication_CheckedChanged: " + ex.Message);
            }
        }
        /// <summary>
        /// Copies the username box into the selected entry, using the same read, change and
        /// write-back steps as the other handlers. It does nothing while no drive is selected.
        /// </summary>
        private void txtMapUsername_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbMapDriveList.SelectedIndex < 0)
                    return;
                MapDetails objMapDetails = arrMapDetails[cmbMapDriveList.SelectedIndex];
                objMapDetails.username = txtMapUsername.Text;
                arrMapDetails[cmbMapDriveList.SelectedIndex] = objMapDetails;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.txtMapUsername_TextChanged: " + ex.Message);
            }
        }
        /// <summary>
        /// Copies the password box, in plain text, into the selected entry. SaveMapDriveDetails
        /// encrypts it only when writing the file.
        /// </summary>
        private void txtMapPassword_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbMapDriveList.SelectedIndex < 0)
                    return;
                MapDetails objMapDetails = arrMapDetails[cmbMapDriveList.SelectedIndex];
                objMapDetails.Password = txtMapPassword.Text;
                arrMapDetails[cmbMapDriveList.SelectedIndex] = objMapDetails;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.txtMapPassword_TextChanged: " + ex.Message);
            }
        }
        /// <summary>
        /// The first nDefaultCount rows are protected from deletion. With nDefaultCount = 3, rows 0
        /// to 2 stay and rows from index 3 on can be removed.
        /// </summary>
        private void mnuExclDeleteFullPath_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem lv in lvwExclFullPath.SelectedItems)
                {
                    if (lv.Index > nDefaultCount - 1)
                    {
                        lvwExclFullPath.Items.Remove(lv);
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.mnuExclDeleteFullPath_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// By operator precedence the test reads ((AppID 2 or 3) and text differs) or (AppID 1 or
        /// 4). For AppID 2 or 3, a row whose text equals strPortable with its spaces removed is
        /// kept. For AppID 1 or 4, every selected row is removed. For any other AppID, nothing is
        /// removed.
        /// </summary>
        private void mnuExclDeletePartPath_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem lv in lvwExclPartPath.SelectedItems)
                {
                    //if rbPortableBackup radio button is checked by the user, the IDrivePortable folder shold not be deleted. 
                    if ((AppID == "2" || AppID == "3") && (lv.Text != strPortable.Replace(" ", string.Empty)) || (AppID == "1" || AppID == "4"))
                    {
                        lvwExclPartPath.Items.Remove(lv);
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.mnuExclDeletePartPath_Click: " + ex.Message);
            }
        } 

        /// <summary>
        /// Also hides pnlKnowMore. Any exception is swallowed without a trace.
        /// </summary>
        private void pictCDPHelp_Click(object sender, EventArgs e)
        {
            try
            {
                pnlKnowMore.Visible = false;
                toolTip1.SetToolTip(pictCDPHelp, TextMessages.ToolTipMessage("Preferences.chkCDP"));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each help icon's click sets its tooltip text from the localized message keyed by the
        /// given name.
        /// </summary>
        private void pictAlert7days_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictAlert7days, TextMessages.ToolTipMessage("Preferences.chk7DaysAlert"));
        }

        private void pictSleepModeHelp_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictSleepModeHelp, TextMessages.ToolTipMessage("Preferences.pictSleepModeHelp"));
        }

        private void pictRestoreHelp_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictRestoreHelp, TextMessages.ToolTipMessage("Preferences.pictRestoreHelp"));
        }
        private void pictEnableAutoUpdate_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictEnableAutoUpdate, TextMessages.ToolTipMessage("Preferences.pictEnableAutoUpdate"));
        }
        private void pictMultiProfileHelp_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictMultiProfileHelp, TextMessages.ToolTipMessage("Preferences.pictMultiProfileHelp"));
        }       

        private void pictExclHelp_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictExclHelp, TextMessages.ToolTipMessage("Preferences.pictExclHelp"));
        }

        private void pictOpenFile_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictOpenFile, TextMessages.ToolTipMessage("Preferences.chkVSSforOPenfiles"));
        }

        private void pictOpenFileBrowse_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictOpenFileBrowse, TextMessages.ToolTipMessage("Preferences.pictVSStemppath"));
        }

        private void pictMapDriveHelp_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictMapDriveHelp, TextMessages.ToolTipMessage("Preferences.pictMapDriveHelp"));
        }

        private void pictMapSetupHelp_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictMapSetupHelp, TextMessages.ToolTipMessage("Preferences.chkAuthentication"));
        }
        private void pictBW_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictBW, TextMessages.ToolTipMessage("Preferences.chkbandwidth"));
        }
        /// <summary>
        /// Uses the same message key as pictBW, so both icons show the same text.
        /// </summary>
        private void pictAutoPause_Click(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(pictAutoPause, TextMessages.ToolTipMessage("Preferences.chkbandwidth"));
        }
        /// <summary>
        /// Asks for a restart before switching the UI language. A Yes saves and broadcasts the
        /// choice and restarts the app; a No puts the combo box back.
        /// </summary>
        private void cmbChooseLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbChooseLanguages.SelectedValue != null)
                {
                    // The combo box is bound over dictLanguages, so each item is a KeyValuePair
                    // whose Key is the culture code and whose Value is the display name used in
                    // the prompt.
                    var userChosenLanguage = (KeyValuePair<string, string>)cmbChooseLanguages.SelectedItem;
                    // isChangeLanguageLoading is set around every selection change made by code,
                    // so those changes, and picking the language already in use, end here.
                    if (isChangeLanguageLoading || LocalizationResourceManager.Instance.UserChosenLanguage == cmbChooseLanguages.SelectedValue.ToString())
                    {
                        return;
                    }
                    else
                    {
                        // The UI culture is en-US only while the prompt is built and shown. It is
                        // then restored from UserChosenLanguage, which still holds the old
                        // language at this point.
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                        var result = MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizationString("MSG_RESTART_APP"), userChosenLanguage.Value, Util.ProductName), "", MessageBoxFormButtons.YesNo);
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);

                        // ChangeApplicationLanguage must run before RestartApp so that the new
                        // language is already written to the ini file and sent over TCP.
                        // LanguageChanged is raised only when someone subscribed.
                        if (result == DialogResult.Yes)
                        {
                            // Note: this function will save user chosen lanaguage in ini file and set property to restart application
                            ChangeApplicationLanguage(cmbChooseLanguages.SelectedValue.ToString(), false);
                            // Since Setting.cs is used by IBClient and IBCore, setting restart app property to true
                            Util.RestartApp();
                            if (LanguageChanged != null)
                                LanguageChanged(this, e);
                        }
                        else
                        {
                            // On No, the selection returns to the stored language. The flag makes
                            // the resulting SelectedIndexChanged return at once instead of
                            // prompting again.
                            isChangeLanguageLoading = true;
                            cmbChooseLanguages.SelectedValue = LocalizationResourceManager.Instance.UserChosenLanguage;
                            isChangeLanguageLoading = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception in : cmbChooseLanguages_SelectedIndexChanged " + ex.ToString());
            }
        }
        /// <summary>
        /// Does nothing when selectedLanguage is already the chosen one. Otherwise it records the
        /// previous language, stores the new culture code in memory and under CurrentLanguage in
        /// the ini file, and switches the UI culture.
        /// </summary>
        private void ChangeApplicationLanguage(string selectedLanguage, bool isFromMainUI)
        {
            if (LocalizationResourceManager.Instance.UserChosenLanguage != selectedLanguage)
            {
                var languagesWithFlags = selectedLanguage.ToString();

                LocalizationResourceManager.Instance.UserChosenPrevLanguage = LocalizationResourceManager.Instance.UserChosenLanguage;
                LocalizationResourceManager.Instance.UserChosenLanguage = languagesWithFlags;

                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CurrentLanguage", languagesWithFlags);
                //Set Current Culture changes
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
                //Bind to Combobox
                isChangeLanguageLoading = true;
                // Selecting the value by code raises SelectedIndexChanged, which the flag turns
                // into a no-op.
                cmbChooseLanguages.SelectedValue = LocalizationResourceManager.Instance.UserChosenLanguage;
                isChangeLanguageLoading = false;
                // The TCP command carries the culture code and is sent only when isFromMainUI is
                // false; the caller in this document always passes false.
                if (!isFromMainUI)
                {
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(TCPMessage.Commands.IDRIVESWITCHLANGUAGE, languagesWithFlags));
                }

            }
        }
        /// <summary>
        /// Binds the language list to the combo box and selects the stored language, or en-US when
        /// none is stored. The flag covers the selection events raised by binding and selecting.
        /// </summary>
        private void BindLanguages()
        {
            isChangeLanguageLoading = true;
            cmbChooseLanguages.DataSource = new BindingSource(LocalizationLanguages.dictLanguages, null);
            cmbChooseLanguages.DisplayMember = "Value";
            cmbChooseLanguages.ValueMember = "Key";
            if (string.IsNullOrEmpty(LocalizationResourceManager.Instance.UserChosenLanguage))
            {
                cmbChooseLanguages.SelectedValue = "en-US";
            }
            else
            {
                cmbChooseLanguages.SelectedValue = LocalizationResourceManager.Instance.UserChosenLanguage;
            }
            isChangeLanguageLoading = false;
        }
        private void WriteSyncBandwidth()
        {

        }
        /// <summary>
        /// The same slider holds two settings. With chkbandwidth unticked it is the throttle value,
        /// stored as BANDWIDTH. With it ticked it is the in-use limit, stored as BANDWIDTHPAUSE.
        /// Both labels are refreshed either way.
        /// </summary>
        private void sliderBandwidth_Scroll(object sender, EventArgs e)
        {
            try
            {
                if (!chkbandwidth.Checked)
                {
                    lablBandWidth.Text = string.Format("{0}", sliderBandwidth.Value) + "%";
                    AddToBriveDorServerIniDict("BANDWIDTH", sliderBandwidth.Value.ToString());
                    lblPause.Text = string.Format("{0}", Sliderpause.Value) + "%";
                }
                else
                {
                    AddToBriveDorServerIniDict("BANDWIDTHPAUSE", sliderBandwidth.Value.ToString());
                    lblPause.Text = string.Format("{0}", Sliderpause.Value) + "%";
                    lablBandWidth.Text = string.Format("{0}", sliderBandwidth.Value) + "%";
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.sliderBandwidth_Scroll: " + ex.Message);
            }
        }
        /// <summary>
        /// Stores the pause slider as PCNOTINUSE and records whether auto-pause is on
        /// (AUTOPAUSECHECK 1 or 0) from the checkbox state.
        /// </summary>
        private void Sliderpause_Scroll(object sender, EventArgs e)
        {
            try
            {
                lblPause.Text = string.Format("{0}", Sliderpause.Value) + "%";
                AddToBriveDorServerIniDict("PCNOTINUSE", Sliderpause.Value.ToString());
                if (chkbandwidth.Checked)
                { AddToBriveDorIniDict("AUTOPAUSECHECK", "1"); }
                else
                { AddToBriveDorIniDict("AUTOPAUSECHECK", "0"); }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.Sliderpause_Scroll: " + ex.Message);
            }
        }
        /// <summary>
        /// Switches the sliders between throttle mode and auto-pause mode. It shows or hides the
        /// pause controls and reloads both sliders from the ini file, using defaults for missing
        /// values.
        /// </summary>
        private void chkbandwidth_CheckedChanged(object sender, EventArgs e)
        {
            string strValue = string.Empty;
            try
            {
                Sliderpause.Visible = chkbandwidth.Checked;
                lblPause.Visible = chkbandwidth.Checked;
                lblBW2.Visible = chkbandwidth.Checked;
                if (chkbandwidth.Checked)
                {
                    lblBW1.Text = LocalizationUtility.GetLocalizedMessage("PC_IN_USE");
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", ref strValue);
                    // A missing value gives 25. A non-numeric value makes Convert throw, and a
                    // number outside the TrackBar's Minimum–Maximum range makes the Value setter
                    // throw. Both skip the label updates below. Setting Value from code raises
                    // ValueChanged, not Scroll, so these loads do not re-run the scroll handlers.
                    if (strValue == "") { sliderBandwidth.Value = 25; } else { sliderBandwidth.Value = Convert.ToUInt16(strValue); }
                    AddToBriveDorIniDict("AUTOPAUSECHECK", "1");
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "PCNOTINUSE", ref strValue);
                    if (strValue == "") { Sliderpause.Value = 100; } else { Sliderpause.Value = Convert.ToUInt16(strValue); }
                }
                else
                {
                    lblBW1.Text = LocalizationUtility.GetLocalizedMessage("THROTTLEVALUE");
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BANDWIDTH", ref strValue);
                    // Without a stored BANDWIDTH, both sliders start at 100.
                    if (strValue != "") { sliderBandwidth.Value = Convert.ToUInt16(strValue); } else { sliderBandwidth.Value = 100; Sliderpause.Value = 100; }
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", ref strValue);
                    // Sliderpause is set twice in this branch. It ends at the PCNOTINUSE value, or
                    // 100 when that is missing, because that read comes last.
                    if (strValue == "") { Sliderpause.Value = 25; } else { Sliderpause.Value = Convert.ToUInt16(strValue); }
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "PCNOTINUSE", ref strValue);
                    if (strValue == "") { Sliderpause.Value = 100; } else { Sliderpause.Value = Convert.ToUInt16(strValue); }
                    AddToBriveDorIniDict("AUTOPAUSECHECK", "0");
                }
                // The labels are refreshed here because the slider values were set by code rather
                // than by scrolling.
                lablBandWidth.Text = sliderBandwidth.Value + "%";
                lblPause.Text = Sliderpause.Value + "%";
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.chkbandwidth_CheckedChanged: " + ex.Message);
            }
        }
        /// <summary>
        /// Changing the number records a clamped power level only while the battery checkbox is
        /// ticked. Otherwise it records Power as 0.
        /// </summary>
        private void numericUpDownPower_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkBoxpowerstat.CheckState == CheckState.Checked)
                {
                    UpdatePowerLevel();
                }
                else
                {
                    AddToBriveDorIniDict("Power", "0");
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.UpDnNotify_ValueChanged: " + ex.Message);
            }
        }

        /// <summary>
        /// Clamps the number to 20–50 before storing it. Example: 35 stores "35", 60 stores "50"
        /// and 10 stores "20".
        /// </summary>
        private void UpdatePowerLevel()
        {
            if (numericUpDownPower.Value >= 20 && numericUpDownPower.Value <= 50)
            {
                AddToBriveDorIniDict("Power", string.Format("{0}", numericUpDownPower.Value));
            }
            else if (numericUpDownPower.Value > 50)
            {
                AddToBriveDorIniDict("Power", "50");
            }
            else
            {
                AddToBriveDorIniDict("Power", "20");
            }
        }
        /// <summary>
        /// Ticking the box stores the clamped level and ConsiderBatteryLevel 1. Unticking it stores
        /// Power 0 and ConsiderBatteryLevel 0.
        /// </summary>
        private void checkBoxpowerstat_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxpowerstat.CheckState == CheckState.Checked)
            {
                UpdatePowerLevel();
                AddToBriveDorIniDict("ConsiderBatteryLevel", "1");
            }
            else
            {
                AddToBriveDorIniDict("Power", "0");
                AddToBriveDorIniDict("ConsiderBatteryLevel", "0");
            }
        }

        /// <summary>
        /// Maps the checkbox straight to SLEEPMODEATBACKUP: 1 when ticked, 0 otherwise.
        /// </summary>
        private void checkBoxdntslp_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxdntslp.CheckState == CheckState.Checked)
            {
                AddToBriveDorIniDict("SLEEPMODEATBACKUP", "1");
            }
            else
            {
                AddToBriveDorIniDict("SLEEPMODEATBACKUP", "0");
            }
        }

        /// <summary>
        /// Adds a ticked placeholder row with image 0, which marks a file, and opens it for label
        /// editing. BeginEdit throws when the ListView's LabelEdit is off, and the catch then
        /// traces the error.
        /// </summary>
        private void mnuExclInserPartPathFile_Click(object sender, EventArgs e)
        {
            try
            {
                lvwExclPartPath.Items.Add(LocalizationUtility.GetLocalizedMessage("MSG_NEW_ITEM"), 0);
                lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Checked = true;
                lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].BeginEdit();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in mnuExclInserPartPathFile_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Same as the file insert but with image 1, which marks a directory.
        /// </summary>
        private void mnuExclInsertPartPathDir_Click(object sender, EventArgs e)
        {
            try
            {
                lvwExclPartPath.Items.Add(LocalizationUtility.GetLocalizedMessage("MSG_NEW_ITEM"), 1);
                lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Checked = true;
                lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].BeginEdit();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in mnuExclInsertPartPathDir_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Snapshot of one exclusion row: its text, whether its image marks a file, and its check
        /// state. The column-click handlers use it to rebuild a list view.
        /// </summary>
        private struct ExclItems
        {
            public string strItemName;
            public Boolean bIsFile;
            public Boolean bIsChecked;
        }
        /// <summary>
        /// Reorders the full-path exclusion list so directories come first and files second, each
        /// group in its original order. Any column click does the same thing. Rebuilt rows keep
        /// only their text, image and check state.
        /// </summary>
        private void lvwExclFullPath_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            List<ExclItems> lstExclItems = new List<ExclItems>();
            try
            {
                ExclItems objExcl = new ExclItems();

                foreach (ListViewItem lv in lvwExclFullPath.Items)
                {
                    objExcl.strItemName = lv.Text;
                    objExcl.bIsChecked = lv.Checked;
                    // Image 0 marks a file and image 1 a directory. For any other index, bIsFile
                    // keeps the previous row's value (false for the first row).
                    if (lv.ImageIndex == 0)
                    {
                        objExcl.bIsFile = true;
                    }
                    else if (lv.ImageIndex == 1)
                    {
                        objExcl.bIsFile = false;
                    }
                    // ExclItems is a struct, so Add stores a copy and reusing objExcl does not
                    // change rows already added.
                    lstExclItems.Add(objExcl);
                }
                lvwExclFullPath.Items.Clear();

                lvwExclFullPath.SmallImageList = imageListFilesDir;

                // Example: rows f1 (file), d1 (directory), f2 (file) come back as d1, f1, f2.
                foreach (ExclItems exl in lstExclItems)
                {
                    if (exl.bIsFile == false)
                    {
                        lvwExclFullPath.Items.Add(exl.strItemName, 1);
                        lvwExclFullPath.Items[lvwExclFullPath.Items.Count - 1].Checked = exl.bIsChecked;
                    }
                }
                foreach (ExclItems exl in lstExclItems)
                {
                    if (exl.bIsFile == true)
                    {
                        lvwExclFullPath.Items.Add(exl.strItemName, 0);
                        lvwExclFullPath.Items[lvwExclFullPath.Items.Count - 1].Checked = exl.bIsChecked;
                    }
                }
                lstExclItems.Clear();
                lstExclItems = null;
            }
            catch (Exception ex)
            {
                lstExclItems.Clear();
                lstExclItems = null;
                objUtil.Write_Trace("Error in Settings.lvwExclFullPath_ColumnClick: " + ex.Message);
            }
        }

        /// <summary>
        /// Applies the same directories-then-files reordering to the partial-path exclusion list.
        /// </summary>
        private void lvwExclPartPath_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            List<ExclItems> lstExclItems = new List<ExclItems>();
            try
            {
                ExclItems objExcl = new ExclItems();

                foreach (ListViewItem lv in lvwExclPartPath.Items)
                {
                    objExcl.strItemName = lv.Text;
                    objExcl.bIsChecked = lv.Checked;
                    if (lv.ImageIndex == 0)
                    {
                        objExcl.bIsFile = true;
                    }
                    else if (lv.ImageIndex == 1)
                    {
                        objExcl.bIsFile = false;
                    }
                    lstExclItems.Add(objExcl);
                }
                lvwExclPartPath.Items.Clear();

                lvwExclPartPath.SmallImageList = imageListFilesDir;

                foreach (ExclItems exl in lstExclItems)
                {
                    if (exl.bIsFile == false)
                    {
                        lvwExclPartPath.Items.Add(exl.strItemName, 1);
                        lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Checked = exl.bIsChecked;
                    }
                }
                foreach (ExclItems exl in lstExclItems)
                {
                    if (exl.bIsFile == true)
                    {
                        lvwExclPartPath.Items.Add(exl.strItemName, 0);
                        lvwExclPartPath.Items[lvwExclPartPath.Items.Count - 1].Checked = exl.bIsChecked;
                    }
                }
                lstExclItems.Clear();
                lstExclItems = null;
            }
            catch (Exception ex)
            {
                lstExclItems.Clear();
                lstExclItems = null;
                objUtil.Write_Trace("Error in Settings.lvwExclPartPath_ColumnClick: " + ex.Message);
            }
        }
    }
}
