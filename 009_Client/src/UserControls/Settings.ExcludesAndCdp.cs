/*
 * Builds and maintains the Settings control's exclude lists, seeds default ini keys and drives the
 * CDP controls and other option handlers. LoadDefaultExcludes resolves well-known folders into
 * lvwExclFullPath and records how many there are. LoadNonDefaultExcludes then merges the saved
 * exclude files into the full-path and partial-path lists and appends the portable path entry if
 * it is absent. Option handlers do not write files; they upsert pending values into
 * BriveDorIniValues or BriveDorServerIniValues, and btnSaveSettings_Click hands off to
 * SaveSettings. EnableDisableCDP and AddToBriveDorInitialSettings record the CDP state as loaded
 * from the ini file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IDComponent;
using Microsoft.Win32;
using System.IO;
using UserControls.Utility;
using System.Management;
using System.Security.Cryptography;
using System.Web;
using System.Drawing;
using Client.Utility;

namespace UserControls
{
    public partial class Settings : UserControl
    {
        /// <summary>
        /// Method used to read the default exclude options and loads it in the Default tab
        /// </summary>
        #region ReadAndLoadDefExData

        private void ReadAndLoadDefExData(String sFileName, ref ListView lstExclude, String sIniKey, bool bFolder)
        {
            // Holds the profile root for the All Users case; only that case uses it.
            string sWindowsDirectory;
            // Stays empty for any key not matched below, so the final check adds nothing for an
            // unknown key.
            string strTempString="";
            object objValue = null;
            string sWindowsDir ="";

            try
            {
                // Each case resolves one folder path into strTempString; the shared block after
                // the switch adds it. Only lvwExclFullPath is filled, whatever list and file name
                // are passed in.
                switch (sIniKey)
                {
                    case "WinDir":
                        // GetEnvironmentVariable returns null when the variable is unset, and the
                        // ToString call then throws; the catch below traces it and no item is
                        // added.
                        strTempString = Environment.GetEnvironmentVariable(sIniKey.ToLowerInvariant()).ToString();
                        break;

                    case "Temp":
                        // GetTempPath returns a path ending in a backslash, which the block after
                        // the switch trims before adding.
                        strTempString = Path.GetTempPath().ToString();
                        break;

                    case "IBFLD":
                        // Directory that contains the running executable.
                        strTempString = Path.GetDirectoryName(Application.ExecutablePath).ToString();
                        break;

                    case "TempIntDir":
                        strTempString = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache).ToString();
                        break;

                    case "Cookies":
                        strTempString = Environment.GetFolderPath(Environment.SpecialFolder.Cookies).ToString();
                        break;

                    case "IBFLD_APP":
                        // Uses the application path exactly as GlobalOp holds it, without
                        // resolving it again.
                        strTempString = GlobalOp.sAppPath;
                        break;

                    case "IBFLD_ALLUSERS":

                        // For a profile such as C:\Users\name, cutting at the last backslash gives
                        // C:\Users, and the result becomes C:\Users\All Users. A value with no
                        // backslash makes LastIndexOf return -1, so Substring throws and the catch
                        // traces it.
                        sWindowsDirectory= Environment.GetEnvironmentVariable("UserProfile");
                        sWindowsDirectory = sWindowsDirectory.Substring(0, sWindowsDirectory.LastIndexOf("\\"));
                        strTempString = sWindowsDirectory + "\\" + "All Users";
                       
                        break;

                    case "VistaMusic":
                        sWindowsDir=String.Empty;
                        // The Personal shell folder is read from the current user's hive first and
                        // from the machine hive only when that returns null.
                        objValue = IDComponent.Utility.Util.ReadFromRegistry(@"HKEY_CURRENT_USER",@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders" , "Personal");

                        if (objValue != null)
                        {
                            sWindowsDir = objValue.ToString();
                        }
                        else
                        {
                            objValue = IDComponent.Utility.Util.ReadFromRegistry(@"HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                            if (objValue != null)
                            {
                                sWindowsDir = objValue.ToString();
                            }
                        }

                        // A trailing backslash is removed so the join does not double it: D:\Docs\
                        // becomes D:\Docs and then D:\Docs\My Music. If both registry reads return
                        // null, the result is \My Music, which is not empty and so still passes
                        // the check below.
                        if (String.IsNullOrEmpty(sWindowsDir) == false && sWindowsDir.EndsWith(@"\") == true)
                        {
                            sWindowsDir = sWindowsDir.TrimEnd(new char[] { '\\'});
                        }
                        strTempString = sWindowsDir + "\\My Music";
                        
                        break;
                    // Same lookup and trim as the music case, with My Videos appended to the
                    // Personal folder.
                    case "VistaVideos":
                        sWindowsDir = String.Empty;
                        objValue = IDComponent.Utility.Util.ReadFromRegistry(@"HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");

                        if (objValue != null)
                        {
                            sWindowsDir = objValue.ToString();
                        }
                        else
                        {
                            objValue = IDComponent.Utility.Util.ReadFromRegistry(@"HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                            if (objValue != null)
                            {
                                sWindowsDir = objValue.ToString();
                            }
                        }

                        if (String.IsNullOrEmpty(sWindowsDir) == false && sWindowsDir.EndsWith(@"\") == true)
                        {
                            sWindowsDir = sWindowsDir.TrimEnd(new char[] { '\\' });
                        }
                        strTempString = sWindowsDir + "\\My Videos";

                        break;
                    // Same lookup and trim again, with My Pictures appended.
                    case "VistaPictures":
                        sWindowsDir = String.Empty;
                        objValue = IDComponent.Utility.Util.ReadFromRegistry(@"HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");

                        if (objValue != null)
                        {
                            sWindowsDir = objValue.ToString();
                        }
                        else
                        {
                            objValue = IDComponent.Utility.Util.ReadFromRegistry(@"HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                            if (objValue != null)
                            {
                                sWindowsDir = objValue.ToString();
                            }
                        }

                        if (String.IsNullOrEmpty(sWindowsDir) == false && sWindowsDir.EndsWith(@"\") == true)
                        {
                            sWindowsDir = sWindowsDir.TrimEnd(new char[] { '\\' });
                        }
                        strTempString = sWindowsDir + "\\My Pictures";

                        break;
                    // Reads Local AppData instead of Personal and appends Application Data to it.
                    case "VistaApplicationData":
                        sWindowsDir = String.Empty;
                        objValue = IDComponent.Utility.Util.ReadFromRegistry(@"HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Local AppData");

                        if (objValue != null)
                        {
                            sWindowsDir = objValue.ToString();
                        }
                        else
                        {
                            objValue = IDComponent.Utility.Util.ReadFromRegistry(@"HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Local AppData");
                            if (objValue != null)
                            {
                                sWindowsDir = objValue.ToString();
                            }
                        }

                        if (String.IsNullOrEmpty(sWindowsDir) == false && sWindowsDir.EndsWith(@"\") == true)
                        {
                            sWindowsDir = sWindowsDir.TrimEnd(new char[] { '\\' });
                        }
                        strTempString = sWindowsDir + "\\Application Data";
                        break;
                }
                // The path is added only if it is not empty and no item already has the same text,
                // so repeated calls do not create duplicates.
                if (!String.IsNullOrEmpty(strTempString) && 
                    lvwExclFullPath.Items.Cast<ListViewItem>().Any(item => item.Text == strTempString) == false)
                {
                    if (strTempString.EndsWith(@"\") == true)
                    {
                        strTempString = strTempString.TrimEnd(new char[] { '\\' });
                    }
                    // The path is both the item's key and its text, so later lookups by key find
                    // it. Image index 1 is the folder image, matching the bFolder mapping in
                    // ReadAndLoadNonDefExData, and the item starts checked.
                    lvwExclFullPath.Items.Add(strTempString, strTempString, 1).Checked = true;
                }
            }
            catch (Exception msgEx)
            {
                // Failures are traced and swallowed, so one unresolved folder does not stop the
                // caller from loading the next one.
                objUtil.Write_Trace("Error in Settings.ReadAndLoadDefExData: " + msgEx.Message);
            }
        }

        /// <summary>
        /// Loads the Exclude options in default tab
        /// </summary>
        private void LoadDefaultExcludes()
        {
            // The call order below sets the order of items in the list, because each call appends
            // at most one item.
            try
            {
                ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "WinDir", true);
                ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "IBFLD", true);                
                // Major version 6 and above; earlier systems get only the Windows folder and the
                // executable folder.
                if (Environment.OSVersion.Version.Major > 5)  //only for vista or above
                {
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "IBFLD_APP", true);
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "IBFLD_ALLUSERS", true);
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "VistaMusic", true);
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "VistaVideos", true);
                    ReadAndLoadDefExData("ExcludeOption.txt", ref lvwExclFullPath, "VistaPictures", true);
                }

                // Counts every item in the list, not just those added here. It equals the number
                // of defaults only when the list was empty before this method ran.
                nDefaultCount = lvwExclFullPath.Items.Count;
            }
            catch (Exception msgEx)
            {
                objUtil.Write_Trace("Error in Settings.LoadDefaultExcludes: " + msgEx.Message);
            }
        }
        #endregion

        #region LoadNonDefaultExcludes

        /// <summary>
        /// Loads the Non Default Excludes into their respective lists.
        /// </summary>
        private void LoadNonDefaultExcludes()
        {
            // The checking loop in the else branch below has default items to act on only if
            // LoadDefaultExcludes filled the list first.
            try
            {
                // Both lists share the image list: index 0 marks files and index 1 marks folders.
                lvwExclFullPath.SmallImageList = imageListFilesDir;
                lvwExclPartPath.SmallImageList = imageListFilesDir;
                //to load items from file
                if (File.Exists(GlobalOp.sAppPath + IBCOMMON +"\\ExcludeOption.txt"))
                    ReadAndLoadNonDefExData("ExcludeOption.txt", ref lvwExclFullPath, true);
                else
                {
                    //Check all the default full path excludes when there is no ExcludeOption.txt
                    for (int iCnt = 0; iCnt < lvwExclFullPath.Items.Count; iCnt++)
                    {
                        // With no saved ExcludeOption.txt, every item already in the list is
                        // checked, matching the checked state that defaults get when first added.
                        lvwExclFullPath.Items[iCnt].Checked = true;
                    }
                }

                // Full-path file excludes share the full-path list with folders and differ only in
                // their file image.
                ReadAndLoadNonDefExData("ExcludeFileFullpath.txt", ref lvwExclFullPath, false);
                // Wildcard folder and file excludes both go to the partial-path list.
                ReadAndLoadNonDefExData("ExcludeWldFld.txt", ref lvwExclPartPath, true);
                ReadAndLoadNonDefExData("ExcludeWldFile.txt", ref lvwExclPartPath, false);


                // The key is the portable path with all spaces removed, the same key under which
                // it is written and later read back.
                if (!lvwExclPartPath.Items.ContainsKey(strPortablePath.Replace(" ", string.Empty)))
                {
                    // The saved line is the space-free path followed by the state flag 1, the same
                    // format that ReadAndLoadNonDefExData parses. A leading CRLF is added only
                    // when the list already holds items, so the appended entry starts on its own
                    // line.
                    string strPortableData = string.Empty;
                    if (lvwExclPartPath.Items.Count > 0)
                        strPortableData = "\r\n" + strPortablePath.Replace(" ", string.Empty) + "1";
                    else
                        strPortableData = strPortablePath.Replace(" ", string.Empty) + "1";
                    //write portable path to cfg file
                    objUtil.File_WriteAppend(GlobalOp.sAppPath + IBCOMMON + "\\", EXLUDE_PARTIALFOLDERPATH, strPortableData, true, true, 0, System.Text.Encoding.Unicode);
                    // The next load reads it back from that file, keyed by the space-free path,
                    // so the ContainsKey check above finds it then.
                    ListViewItem oItem = lvwExclPartPath.Items.Add(strPortablePath.Replace(" ", string.Empty), 1);
                    //Check the item.
                    oItem.Checked = true;
                }
            }
            catch (Exception msgEx)
            {
                // Errors are traced. Anything already added to the lists stays there, and the
                // steps after the failure are skipped.
                objUtil.Write_Trace("Error in Settings.LoadNonDefaultExcludes: " + msgEx.Message);
            }
        }
        /// <summary>
        /// Reads the non default data and loads it into the list.
        /// </summary>
        private void ReadAndLoadNonDefExData(String sFileName, ref ListView lstExclude, bool bFolder)
        {
            // Splitting on both CR and LF with empty entries removed handles CRLF pairs and blank
            // lines alike.
            char[] splitKey = new char[] {'\r','\n'};
            // Stays empty when the file cannot be read, so nothing is loaded in that case.
            string[] sExcludes = new string[] { };
            string strTempString="";
            string strData = String.Empty;
            
            try
            {
                // Read_File reports success and fills strData through the ref parameter; a false
                // result leaves both lists untouched.
                if (objUtil.Read_File(GlobalOp.sAppPath + IBCOMMON + "\\", sFileName, ref strData))
                {
                    sExcludes = strData.Split(splitKey, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string sExclude in sExcludes)
                    {
                        // The last character of each line is the checked flag and everything
                        // before it is the path. For example, C:\Data\Logs1 gives the path
                        // C:\Data\Logs in a checked state, and a flag other than 1 leaves it
                        // unchecked.
                        if (!string.IsNullOrEmpty(sExclude) && sExclude.Length > 0)
                        {
                            // A one-character line yields an empty path.
                            strTempString = sExclude.Substring(0, sExclude.Length - 1);
                            // A new item is added when no item has this text, or when the existing
                            // item's image type (file or folder) differs from bFolder. In the
                            // second case a second item with the same key is created. The
                            // short-circuit on the first test means the key indexer runs only when
                            // a matching text exists.
                            if (lstExclude.Items.Cast<ListViewItem>().Any(item => item.Text == strTempString) == false
                                || (lstExclude.Items[strTempString].ImageIndex == 1 && bFolder == false
                                || (lstExclude.Items[strTempString].ImageIndex == 0 && bFolder == true)))
                            {
                                // Image 1 is used for folders and 0 for files.
                                lstExclude.Items.Add(strTempString, strTempString, bFolder ? 1 : 0).Checked = sExclude.Substring(sExclude.Length - 1, 1) == "1" ? true : false;
                            }
                            else
                            {
                                //Update the value considering the Backup set
                                lstExclude.Items[strTempString].Checked = sExclude.Substring(sExclude.Length - 1, 1) == "1" ? true : false;
                            }
                        }
                    }
                }
            }
            catch (Exception msgEx)
            {
                // A failure partway through keeps the lines already loaded and skips the rest.
                objUtil.Write_Trace("Error in Settings.ReadAndLoadNonDefExData: " + msgEx.Message);
            }
        }
        #endregion

        #region UpdateINI
        /// <summary>
        /// Updates the default ini keys if not available already.
        /// </summary>
        private void SetDefaultINIKeys()
        {
            // Each read-then-write pair writes a default only when the key is missing or empty, so
            // values the user has already saved survive. TempFolder, FILEVER and DECRYPT in the
            // drive ini and ENCON in the per-user server ini are overwritten on every call.
            try
            {
                string strKeyValue=string.Empty;
                //Update ini keys if not available already.
                strKeyValue=string.Empty;
                // COMP defaults to 0.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "COMP", ref strKeyValue);

                if (string.IsNullOrEmpty(strKeyValue))
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "COMP", "0");

                strKeyValue = string.Empty;
                // INC defaults to 0.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "INC", ref strKeyValue);

                if (string.IsNullOrEmpty(strKeyValue))
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "INC", "0");

                strKeyValue = string.Empty;
                // UNCOMP defaults to 0.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UNCOMP", ref strKeyValue);

                if (string.IsNullOrEmpty(strKeyValue))
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UNCOMP", "0");
                
                strKeyValue = string.Empty;
                // AUTOCON defaults to 1.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOCON", ref strKeyValue);

                if (string.IsNullOrEmpty(strKeyValue))
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOCON", "1");
                
                //To set Temp folder Path, 
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "TempFolder", FILEPATHNAME + "\\IBWINTEMP");

                // This key lives in the server ini inside the per-user folder named by
                // g_strUserName, not in the shared drive ini.
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + g_strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", "0");

                strKeyValue = string.Empty;
                // SHUTDOWN defaults to 0.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SHUTDOWN", ref strKeyValue);

                if (string.IsNullOrEmpty(strKeyValue))
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SHUTDOWN", "0");

                strKeyValue = string.Empty;
                // desktopnotify defaults to 1.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", ref strKeyValue);

                if (string.IsNullOrEmpty(strKeyValue))
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "desktopnotify", "1");
                
                // These two keys are reset to 0 unconditionally, unlike the pairs above.
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON+ "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "FILEVER", "0");
                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "DECRYPT", "0");

                strKeyValue = string.Empty;
                // MIRROR is read from and defaulted to 1 in the per-user server ini.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + g_strUserName+ "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", ref strKeyValue);
 
                if (string.IsNullOrEmpty(strKeyValue))
                    objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\" + g_strUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "MIRROR", "1");
            }
            catch { }
        }

        /// <summary>
        /// Upserts a value into BriveDorInitialSettings, recording a setting as it stood when
        /// loaded rather than a pending change; a repeated key keeps the latest value.
        /// </summary>
        private void AddToBriveDorInitialSettings(string key, string value)
        {
            //Check if key already exists
            if (BriveDorSettingsInitValues.ContainsKey(key) == false) { BriveDorSettingsInitValues.Add(key, value); }
            else { BriveDorSettingsInitValues[key] = value; }
        }
        #endregion

        /// <summary>
        /// CDP is disabled and unchecked when the user is an rsync user, when a relative path is in
        /// use, or when CheckforMobileOnlyAcc returns true. Otherwise the checked state comes from
        /// CDPCHECKED in the drive ini, and the lock setting decides whether the user can change
        /// it. Either way, the initial CDPCHECKED value is recorded.
        /// </summary>
        private void EnableDisableCDP(bool bIsRelativePath, string sUserName)
        {
            try
            {
                bool IsMobileNumberExist=objUtil.CheckforMobileOnlyAcc(sUserName);
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser || bIsRelativePath || IsMobileNumberExist )
                {
                    chkCDP.Checked = false;
                    chkCDP.Enabled = false;
                    lblCDPFreq.Enabled = false;
                    cmbCDPFreq.Enabled = false;
                    // The initial value is forced to 0 to match the unchecked control.
                    AddToBriveDorInitialSettings("CDPCHECKED", "0");
                }
                else if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    string strCDPVal = string.Empty;
                    // The value is trimmed before the comparison, so surrounding whitespace in the
                    // ini does not matter; any value other than 1, including a missing one, leaves
                    // CDP unchecked.
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "CDPCHECKED", ref strCDPVal);
                    if (strCDPVal.Trim() == "1" && UserDetails.GetUserDetailsObj().bIsRsyncUser == false)
                    {
                        chkCDP.Checked = true;
                        cmbCDPFreq.Enabled = true;
                        AddToBriveDorInitialSettings("CDPCHECKED", "1");
                    }
                    else
                    {
                        AddToBriveDorInitialSettings("CDPCHECKED", "0");
                        cmbCDPFreq.Enabled = false;
                        chkCDP.Checked = false;
                    }

                    // This block runs after the branch above and overrides its cmbCDPFreq.Enabled
                    // setting. When CDP is not locked, the frequency combo is enabled even if CDP
                    // is unchecked.
                    if (prefLockSettings_Instance.IsCDPLocked == false)
                    {
                        chkCDP.AutoCheck = true;
                        cmbCDPFreq.Enabled = true;
                    }
                    else
                    {
                        // With AutoCheck off, clicking the checkbox no longer toggles it, so the
                        // user cannot change the loaded state.
                        chkCDP.AutoCheck = false;
                        cmbCDPFreq.Enabled = false;
                    }

                    // The frequency label is enabled on every path through this branch.
                    lblCDPFreq.Enabled = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the pending value for Key from BriveDorIniValues. A missing key is inserted with
        /// an empty value, so after any lookup the key exists in the dictionary. Any exception
        /// returns an empty string.
        /// </summary>
        private String GetValue(String Key)
        {
            String value;
            try
            {
                if (BriveDorIniValues.ContainsKey(Key))
                {
                    value = BriveDorIniValues[Key];
                }
                else
                {
                    String g = string.Empty;
                    AddToBriveDorIniDict(Key, g);
                    value = g;
                }
            }
            catch
            {
                value = string.Empty;
            }

            return value;
        }
        /// <summary>
        /// CDP Frequency combobox items are fixed for now.
        /// These items are 'real-time, every 10 mins, every 30 mins, evry 60 mins'.
        /// </summary>
        private void LoadCDPFrequencyComboItems()
        {
            try
            {
                // The dictionary maps each localized display text to a fixed stored value. For
                // example, the 10-minute entry is stored as 10 Minutes whatever the display
                // language. If two localized texts come out identical, Add throws, the catch
                // swallows it and the combo is left unbound.
                dictCDPFrequencyItems = new Dictionary<string, string>();

                // A format string that takes the minute count as its {0} argument.
                string resText = LocalizationUtility.GetLocalizationString("CMB_FREQ_ITEM_MINS");
                dictCDPFrequencyItems.Add(LocalizationUtility.GetLocalizationString("CMB_FREQ_ITEM_REALTIME"), "Real-time");
                dictCDPFrequencyItems.Add(String.Format(resText, 10), String.Format("{0} Minutes", 10));
                dictCDPFrequencyItems.Add(String.Format(resText, 30), String.Format("{0} Minutes", 30));
                dictCDPFrequencyItems.Add(String.Format(resText, 60), String.Format("{0} Minutes", 60));

                // Binding over the dictionary makes each item a key/value pair; the combo shows
                // Key and exposes Value as SelectedValue.
                cmbCDPFreq.DataSource = new BindingSource(dictCDPFrequencyItems, null);
                cmbCDPFreq.DisplayMember = "Key";
                cmbCDPFreq.ValueMember = "Value";
            }
            catch { }
        }

        private void Settings_Resize(object sender, EventArgs e)
        {
            try
            {
                // Every panel is sized to the outer panel's width less 30 pixels, and the options
                // panel's minimum width is set to the same value.
                int width = fpnl_OuterPanel.Width-30;
                pnlOptions.MinimumSize = new Size(width, 0);
                fpnl_VerifySelection.Width = pnlCDP.Width = pnlOptions.Width = width;
                pnlExclude.Width = pnlMPC.Width = pnlOpenFile.Width = pnlMapped.Width = pnlBWThrottle.Width = pnlEncryption.Width = pnlMirrRel.Width = flowPnlEncKey.Width=width;
                // Each row is re-chained from left to right, with every control placed 5 pixels
                // past the Right edge of the one before it and its Y kept. The statements must run
                // in this order, because each one reads the position that the line before it just
                // set.
                UpDownVerifySelection.Location = new Point(lblVerifyBkpSet.Right + 5, UpDownVerifySelection.Location.Y);
                lblAt.Location = new Point(UpDownVerifySelection.Right + 5, lblAt.Location.Y);
                DTPickerVerifySelection.Location = new Point(lblAt.Right + 5, DTPickerVerifySelection.Location.Y);
                lblOR.Location = new Point(DTPickerVerifySelection.Right + 5, lblOR.Location.Y);
                btn_VerifySelectionNow.Location = new Point(lblOR.Right + 5, btn_VerifySelectionNow.Location.Y);
                pictVerifyBkpSet.Location = new Point(btn_VerifySelectionNow.Right + 5, pictVerifyBkpSet.Location.Y);
                pictVerifyLock.Location = new Point(pictVerifyBkpSet.Right + 5, pictVerifyLock.Location.Y);
                // The fail-percentage row is chained off its checkbox.
                UpDnFailPerc.Location = new Point(chkFailPerc.Right + 5, UpDnFailPerc.Location.Y);
                lblFailPerc.Location = new Point(UpDnFailPerc.Right + 5, lblFailPerc.Location.Y);
                pictFailPerc.Location = new Point(lblFailPerc.Right + 5, pictFailPerc.Location.Y);
                pictFailPercLock.Location = new Point(pictFailPerc.Right + 5, pictFailPercLock.Location.Y);
                // The alert row is chained off its checkbox.
                UpDnNotify.Location = new Point(chk7DaysAlert.Right + 5, UpDnNotify.Location.Y);
                lblAlertMsg.Location = new Point(UpDnNotify.Right + 5, lblAlertMsg.Location.Y);
                pictAlert7days.Location = new Point(lblAlertMsg.Right + 5, pictAlert7days.Location.Y);
                pictAlertDis.Location = new Point(pictAlert7days.Right + 5, pictAlertDis.Location.Y);
                // The remaining lines chain help and lock icons to the right of their checkboxes,
                // two at a time where both exist.
                pictEnableAutoUpdate.Location = new Point(chkEnableAutoUpdate.Right + 5, pictEnableAutoUpdate.Location.Y);
                pictUpdateDis.Location = new Point(pictEnableAutoUpdate.Right + 5, pictUpdateDis.Location.Y);
                pictIgnoreErrorsHelp.Location = new Point(chkIgnoreErrors.Right + 5, pictIgnoreErrorsHelp.Location.Y);
                pictIgnoreErrorsDis.Location = new Point(pictIgnoreErrorsHelp.Right + 5, pictIgnoreErrorsDis.Location.Y);
                pictRestoreHelp.Location = new Point(chkRestoreDest.Right + 5, pictRestoreHelp.Location.Y);
                pictRestoreDis.Location = new Point(pictRestoreHelp.Right + 5, pictRestoreDis.Location.Y);
                pictShutDownDis.Location = new Point(chkshutdown.Right + 5, pictShutDownDis.Location.Y);
                pictSleepModeHelp.Location = new Point(chkSleepMode.Right + 5, pictSleepModeHelp.Location.Y);
                pictSleepModDis.Location = new Point(pictSleepModeHelp.Right + 5, pictSleepModDis.Location.Y);
                pictMultiEngineHelp.Location = new Point(chkMultiEngine.Right + 5, pictMultiEngineHelp.Location.Y);
                picMutliChunksLock.Location = new Point(pictMultiEngineHelp.Right + 5, picMutliChunksLock.Location.Y);
                pictMultiProfileHelp.Location = new Point(chkMultiProfile.Right + 5, pictMultiProfileHelp.Location.Y);
                allowCurrentProfLock.Location = new Point(pictMultiProfileHelp.Right + 5, allowCurrentProfLock.Location.Y);
            }
            catch { }
        }

        private void chkFailPerc_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                    try
                    {
                        // Records FailPercent as 1 or 0 in the pending server ini values; nothing
                        // is written to disk here.
                        AddToBriveDorServerIniDict("FailPercent", chkFailPerc.Checked ? "1" : "0");
                    }
                    catch { }
            }
            catch { }
        }
             
        private void chk7DaysAlert_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                    // UpDnNotify is enabled exactly when the alert setting is not locked, whether
                    // or not the checkbox is checked.
                    if (prefLockSettings_Instance.IsSchBkpFailureAlertLocked == false)
                    UpDnNotify.Enabled = !prefLockSettings_Instance.IsSchBkpFailureAlertLocked;
                   else
                        UpDnNotify.Enabled = false;
   
                    try
                    {
                    // SchAlert is stored in the server dictionary, not the drive ini dictionary.
                    AddToBriveDorServerIniDict("SchAlert", chk7DaysAlert.Checked ? "1" : "0");
                    }
                    catch { }
            }
            catch { }
        }

        private void chkMultiProfile_Click(object sender, EventArgs e)
        {
        }

        private void chkEnableAutoUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing AutoUpdateDate along with the status means the pending update date is
                // reset whenever the auto-update checkbox is clicked.
                AddToBriveDorIniDict("AutoUpdateStatus", chkEnableAutoUpdate.Checked ? "1" : "0");
                AddToBriveDorIniDict("AutoUpdateDate", string.Empty);
            }
            catch { }
        }

        //Created for implmentation of continuous data protection
        private void chkCDP_Click(object sender, EventArgs e)
        {
            // By the time Click fires, a CheckBox with AutoCheck on has already toggled, so
            // Checked is the new state. When CDP is locked, AutoCheck is off and the click only
            // records the current state again.
            try
            {
                if (chkCDP.Checked)
                {
                    // Enabling CDP also stores the current frequency, because the
                    // SelectedIndexChanged handler stores it only while CDP is checked.
                    AddToBriveDorIniDict("CDPCHECKED", "1");
                    cmbCDPFreq.Enabled = true;
                    lblCDPFreq.Enabled = true;
                    // This stores the mapped value for the combo's display text, as the
                    // SelectedIndexChanged handler does.
                    string cdpFreq = dictCDPFrequencyItems.Where(item => string.Compare(item.Key, cmbCDPFreq.Text.Trim(), true) == 0).FirstOrDefault().Value;
                    // If no key matches the combo text, FirstOrDefault returns a default pair
                    // whose Value is null, and null is what gets stored.
                    AddToBriveDorIniDict("CDPFREQ", cdpFreq);
                }
                else
                {
                    // The stored CDPFREQ is left as it was when CDP is turned off.
                    AddToBriveDorIniDict("CDPCHECKED", "0");
                    cmbCDPFreq.Enabled = false;
                    lblCDPFreq.Enabled = false;
                }
            }
            catch { }
        }

        private void cmbCDPFreq_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // While CDP is unchecked, frequency changes are not recorded; chkCDP_Click picks
                // up the current selection when CDP is turned on.
                if (chkCDP.Checked)
                {
                    // Matching is case-insensitive against the trimmed display text, so the stored
                    // value is the fixed value, for example 30 Minutes, not the localized text.
                    string cdpFreq = dictCDPFrequencyItems.Where(item => string.Compare(item.Key, cmbCDPFreq.Text.Trim(), true) == 0).FirstOrDefault().Value;
                    AddToBriveDorIniDict("CDPFREQ", cdpFreq);
                }
            }
            catch { }
        }

        private void chkVSSforOPenfiles_Click(object sender, EventArgs e)
        {
            try
            {
                // USEVSS and the enabled state of the temp path field and its browse button move
                // together.
                if (chkVSSforOPenfiles.Checked)
                {
                    AddToBriveDorIniDict("USEVSS", "1");
                    this.txtVSStemppath.Enabled = btnVSStemppath.Enabled = true;
                }
                else
                {
                    AddToBriveDorIniDict("USEVSS", "0");
                    this.txtVSStemppath.Enabled = btnVSStemppath.Enabled = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// Upserts a pending drive ini value: a new key is added and an existing key is
        /// overwritten, so the last change wins. Exceptions are swallowed.
        /// </summary>
        private void AddToBriveDorIniDict(String Key, String Value)
        {
            try
            {
                if (BriveDorIniValues.ContainsKey(Key) == false) { BriveDorIniValues.Add(Key, Value); }
                else { BriveDorIniValues[Key] = Value; }
            }
            catch { }
        }

        /// <summary>
        /// Same upsert as AddToBriveDorIniDict, but into the pending server ini values.
        /// </summary>
        private void AddToBriveDorServerIniDict(String Key, String Value)
        {
            try
            {
                if (BriveDorServerIniValues.ContainsKey(Key) == false) { BriveDorServerIniValues.Add(Key, Value); }
                else { BriveDorServerIniValues[Key] = Value; }
            }
            catch { }
        }

        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            // Listeners first get a not-saved status; they get the saved status only when
            // SaveSettings returns true, and nothing further is sent on failure.
            if (UpdateSaveStatus != null)
                UpdateSaveStatus(sender, new IDComponent.Utility.Util.UpdateStatusEventArgs(false));
            bool result = this.SaveSettings();
            if (result == true)
            {
                if (UpdateSaveStatus != null)
                    UpdateSaveStatus(sender, new IDComponent.Utility.Util.UpdateStatusEventArgs(true));
            }
        }

        public void SaveCDPSettings()
        {
            string username;
            username = "";
            // The user name comes from the drive ini; if it is absent, username stays empty and is
            // passed on as is.
            objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref username);
            // Passing false for the relative-path flag means only the rsync and mobile-only checks
            // can disable CDP here. The controls and the initial CDPCHECKED value are refreshed
            // from the ini file.
            this.EnableDisableCDP(false, username);
        }
    }
}
