/*
 * Drives the proxy part of the preferences window and some tray and window actions, keeping the
 * proxy fields, their enabled and read-only states, and the Proxy section of a per-user profile
 * file in step. LoadProxyDetails turns the stored ProxyType, ProxyName, ProxyPort and ProxyUser
 * values back into radio, text and checkbox state, and reads the password from a separate
 * encrypted file. The radio handlers go the other way: each one resets the fields, writes its
 * ProxyType and then calls SaveProxyDetailsForSync. Closing the window saves the entered server,
 * port and user name into comma-separated autocomplete history before it hides the form to the
 * tray. Every path is built from LOCALPATH + IBCOMMON + "\\", and exceptions are written to the
 * trace log rather than shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using IDComponent;
using IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.Utility;
using UserControls;
using UserControls.Utility;


namespace BackupTray
{
	public partial class Preferences : System.Windows.Forms.Form
	{
        #region Private Method

        /// <summary>
        /// Resolves the default exclude folder for the given key.
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="lstExclude"></param>
        /// <param name="sIniKey"></param>
        /// <param name="bFolder"></param>
        private void ReadAndLoadDefExData(string sFileName, ref ListView lstExclude, string sIniKey, bool bFolder)
        {
            // Stays empty unless a registry lookup below returns a value, so a failed lookup
            // leaves a path such as "\My Music" with no root.
            string sVistaFolderPath = "";
            object objRetValue = null;

            try
            {
                // Each case builds a folder path for one known key; a key that matches no case
                // does nothing. ToString on a null environment value throws, and the catch below
                // traces it.
                switch (sIniKey)
                {
                    #region "User-Sys Defalts Folder"
                    case "WinDir":
                        //---- Windows (User)
                        string sWinDir = Environment.GetEnvironmentVariable(sIniKey.ToLowerInvariant()).ToString(); 
                        break;

                    case "Temp":
                        //---- Temp (User)
                        string sTempPath = Path.GetTempPath().ToString();
                        break;

                    case "IBFLD":
                        //---- Local applibt folder (Application)
                        string sAppFolder = Path.GetDirectoryName(Application.ExecutablePath).ToString();
                        break;

                    case "TempIntDir":
                        //---- Internet cache (User)
                        string sInternetCache = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache).ToString();
                        break;

                    case "Cookies":
                        //---- Cookies (User)
                        string sCookies = Environment.GetFolderPath(Environment.SpecialFolder.Cookies).ToString();
                        break;

                    case "IBFLD_APP":
                        //---- Local applibt folder (Application)
                        string sLocalPath = LOCALPATH;
                        break;

                    case "IBFLD_ALLUSERS":
                        // Takes the parent of the user profile folder and adds "All Users". For
                        // example, "C:\Users\name" is cut at its last backslash to "C:\Users",
                        // giving "C:\Users\All Users". If UserProfile is null or has no backslash,
                        // the call throws and the exception is traced.
                        string sAllUsers = Environment.GetEnvironmentVariable("UserProfile");
                        sAllUsers = sAllUsers.Substring(0, sAllUsers.LastIndexOf("\\")) + @"\All Users";
                        break;

                    // The Vista cases share one pattern: they read a Shell Folders value from
                    // HKEY_CURRENT_USER, fall back to HKEY_LOCAL_MACHINE when that returns null,
                    // trim any trailing backslash and add a fixed subfolder. For example,
                    // "C:\Users\name\Documents\" becomes "C:\Users\name\Documents\My Music".
                    case "VistaMusic":
                        //---- My Music (User)
                        objRetValue = Util.ReadFromRegistry("HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                        if (objRetValue != null)
                            sVistaFolderPath = objRetValue.ToString();
                        else
                        {
                            objRetValue = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                            if (objRetValue != null)
                                sVistaFolderPath = objRetValue.ToString();
                        }
                        // Trimming first stops a doubled separator when the fixed subfolder is
                        // added with its own leading backslash.
                        if (!string.IsNullOrEmpty(sVistaFolderPath) && sVistaFolderPath.EndsWith(@"\"))                            
                            sVistaFolderPath = sVistaFolderPath.TrimEnd('\\');
                        
                        string sStringValue1 = sVistaFolderPath + @"\" + "My Music";
                        break;

                    case "VistaVideos":
                        //---- My videos (User)
                        objRetValue = Util.ReadFromRegistry("HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                        if (objRetValue != null)
                            sVistaFolderPath = objRetValue.ToString();
                        else
                        {
                            objRetValue = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                            if (objRetValue != null)
                                sVistaFolderPath = objRetValue.ToString();
                        }
                        if (!string.IsNullOrEmpty(sVistaFolderPath) && sVistaFolderPath.EndsWith(@"\"))                            
                            sVistaFolderPath = sVistaFolderPath.TrimEnd('\\');
                        
                        string sStringValue2 = sVistaFolderPath + @"\" + "My Videos";
                        break;

                    case "VistaPictures":
                        //---- My Pictures (User)
                        objRetValue = Util.ReadFromRegistry("HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                        if (objRetValue != null)
                            sVistaFolderPath = objRetValue.ToString();
                        else
                        {
                            objRetValue = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Personal");
                            if (objRetValue != null)
                                sVistaFolderPath = objRetValue.ToString();
                        }
                        if (!string.IsNullOrEmpty(sVistaFolderPath) && sVistaFolderPath.EndsWith(@"\"))                            
                            sVistaFolderPath = sVistaFolderPath.TrimEnd('\\');
                        
                        string sStringValue3 = sVistaFolderPath + @"\" + "My Pictures";
                        break;

                    // Reads "Local AppData" instead of "Personal", so the result is "Application
                    // Data" under the local application data folder.
                    case "VistaApplicationData":
                        //---- Application data (User)    
                        objRetValue = Util.ReadFromRegistry("HKEY_CURRENT_USER", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Local AppData");
                        if (objRetValue != null)
                            sVistaFolderPath = objRetValue.ToString();
                        else
                        {
                            objRetValue = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders", "Local AppData");
                            if (objRetValue != null)
                                sVistaFolderPath = objRetValue.ToString();
                        }
                        if (!string.IsNullOrEmpty(sVistaFolderPath) && sVistaFolderPath.EndsWith(@"\"))                            
                            sVistaFolderPath = sVistaFolderPath.TrimEnd('\\');
                        
                        string sStringValue4 = sVistaFolderPath + @"\" + "Application Data";
                        break;
                    #endregion
                }


            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.ReadAndLoadDefExData: " + err.Message);
            }
        }


        /// <summary>
        /// Set Default Excludes settings 
        /// </summary>
        /// <param name="lstExclude"></param>
        /// <param name="sIniKey"></param>
        /// <param name="bFolder"></param>
        private void SaveDefaultExcludes(ref ListView lstExclude, string sIniKey, bool bFolder)
        {
            try
            {
                // Items[sIniKey] finds an item by its key, and a key with no item returns null.
                // The Checked test then throws, and the catch traces it without writing anything.
                if (lstExclude.Items[sIniKey].Checked == true)
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, sIniKey, "True");
                else
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, sIniKey, "False");
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.SaveDefaultExcludes: " + err.Message);
            }
        }

        /// <summary>
        /// On Change of selecteion of Authenticate Proxy server.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkProxyAuthenticate_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Turning authentication on only enables the credential fields. Turning it off
                // also empties them, so no user name or password stays in a disabled box.
                if (chkProxyAuthenticate.Checked == true)
                {
                    lblProxyUsername.Enabled = true;
                    lblProxyPassword.Enabled = true;
                    txtProxyUsername.Enabled = true;
                    txtProxyPassword.Enabled = true;
                }
                else
                {
                    lblProxyUsername.Enabled = false;
                    lblProxyPassword.Enabled = false;
                    txtProxyUsername.Enabled = false;
                    txtProxyPassword.Enabled = false;
                    txtProxyUsername.Text = "";
                    txtProxyPassword.Text = "";
                }
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.chkProxyAuthenticate_Click: " + err.Message);
            }
        }

        /// <summary>
        /// Radio button checked event if No Proxy selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbNoProxy_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // CheckedChanged also fires when the button loses its check, so only the change to
                // checked acts.
                if (rbNoProxy.Checked == true)
                {
                        // The credential fields are disabled here directly, because this method
                        // does not depend on the authenticate checkbox's own handler running when
                        // it is cleared below.
                        lblServer.Enabled = false;
                        lblPort.Enabled = false;
                        lblProxyUsername.Enabled = false;
                        lblProxyPassword.Enabled = false;
                        chkProxyAuthenticate.Enabled = false;
                        txtProxyServer.Enabled = false;
                        txtProxyPort.Enabled = false;
                        txtProxyUsername.Enabled = false;
                        txtProxyPassword.Enabled = false;

                        chkProxyAuthenticate.Checked = false;

                        txtProxyServer.Text = "";
                        txtProxyPort.Text = "";
                        txtProxyUsername.Text = "";
                        txtProxyPassword.Text = "";

                        // The ProxyType string written here, like "Auto" and "Manual" in the other
                        // handlers, is matched by LoadProxyDetails. Any value other than auto or
                        // manual loads back as no proxy.
                        objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyType", "No Proxy");
                        // Called only after the profile write, so the sync step runs after the new
                        // ProxyType is stored.
                        SaveProxyDetailsForSync();
                }
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.rbNoProxy_CheckedChanged: " + err.Message);
            }
        }

        /// <summary>
        /// Radio button checked event if auto proxy selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbAuto_Click(object sender, System.EventArgs e)
        {
            string sProxyServer = "";
            string sProxyPort = "";

            try
            {
                if (rbAuto.Checked == true)
                {
                        // On success, the server and port detected from the system browser
                        // settings fill the fields as read-only values. Authentication is allowed
                        // but starts unchecked with empty credentials.
                        if (ClsCommon.GetProxyFromIE(ref sProxyServer, ref sProxyPort) == true)
                        {
                            txtProxyServer.Text = sProxyServer;
                            txtProxyPort.Text = sProxyPort;

                            lblServer.Enabled = true;
                            lblPort.Enabled = true;
                            txtProxyServer.Enabled = true;
                            txtProxyPort.Enabled = true;
                            chkProxyAuthenticate.Enabled = true;
                            chkProxyAuthenticate.Checked = false;
                            lblProxyUsername.Enabled = false;
                            lblProxyPassword.Enabled = false;
                            txtProxyUsername.Enabled = false;
                            txtProxyPassword.Enabled = false;
                            txtProxyUsername.Text = "";
                            txtProxyPassword.Text = "";
                            // Read-only rather than disabled, so the detected values can still be
                            // seen and selected but not edited.
                            txtProxyServer.ReadOnly = true;
                            txtProxyPort.ReadOnly = true;


                            objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyType", "Auto");
                        }
                        else
                        {
                            // If no proxy can be detected, the user sees message 5, the selection
                            // moves to Manual and Manual is stored, so the saved type never stays
                            // Auto without detected values.
                            MessageBoxForm.Show(TextMessages.ShowMessage(5), "", MessageBoxFormButtons.OK);

                            rbManual.Checked = true;

                            objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyType", "Manual");
                        }
                        // Runs on both branches, after whichever ProxyType was written.
                        SaveProxyDetailsForSync();
                }
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.rbAuto_Click: " + err.Message);
            }
        }


        /// <summary>
        /// Radio button checked event if Manual proxy selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbManual_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (rbManual.Checked == true)
                {
                        // Unlike the Auto case, this leaves the current server, port and
                        // authentication state in place and only makes the fields editable. Values
                        // detected under Auto can then be edited.
                        lblServer.Enabled = true;
                        lblPort.Enabled = true;
                        txtProxyServer.Enabled = true;
                        txtProxyPort.Enabled = true;
                        chkProxyAuthenticate.Enabled = true;
                        txtProxyServer.ReadOnly = false;
                        txtProxyPort.ReadOnly = false;

                        objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyType", "Manual");

                        SaveProxyDetailsForSync();
                }
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.rbManual_CheckedChanged: " + err.Message);
            }
        }


        /// <summary>
        /// To load the proxy details 
        /// </summary>
        private void LoadProxyDetails()
        {
            string sValue = string.Empty;
            try
            {
                // ProxyType is matched without regard to case. An empty or unknown value selects
                // no proxy.
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyType", ref sValue);
                if (sValue != "")
                {
                    if (sValue.ToLowerInvariant() == "auto")
                        rbAuto.Checked = true;
                    else if (sValue.ToLowerInvariant() == "manual")
                        rbManual.Checked = true;
                    else
                        rbNoProxy.Checked = true;
                }
                else
                    rbNoProxy.Checked = true;



                // The radio state is set before the stored server and port are put into the text
                // boxes. Any handler that reacts to the radio change therefore runs before those
                // values are loaded.
                sValue = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyName", ref sValue);
                txtProxyServer.Text = sValue;

                sValue = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyPort", ref sValue);
                txtProxyPort.Text = sValue;

                // A stored server name enables the server, port and authenticate controls,
                // whatever proxy type was loaded.
                if (txtProxyServer.Text != "")
                {
                    txtProxyServer.Enabled = true;
                    txtProxyPort.Enabled = true;
                    lblServer.Enabled = true;
                    lblPort.Enabled = true;
                    chkProxyAuthenticate.Enabled = true;                    
                }

                sValue = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, "Proxy", "ProxyUser", ref sValue);
                txtProxyUsername.Text = sValue;
                // A non-empty stored user name is the only sign that authentication was on. Only
                // then is the password file read and decrypted, so without a user name the
                // password box keeps its earlier text.
                if (txtProxyUsername.Text != "")
                {
                    chkProxyAuthenticate.Checked = true;

                    sValue = string.Empty;
                    objUtil.Read_File(LOCALPATH + IBCOMMON + "\\", "ibpwtemptxt", ref sValue);
                    txtProxyPassword.Text = Util.DecryptPwd(sValue);

                    txtProxyUsername.Enabled = true;
                    txtProxyPassword.Enabled = true;
                    lblProxyUsername.Enabled = true;
                    lblProxyPassword.Enabled = true;
                }
                
                sValue = string.Empty;
                // The last step fixes editability by type: Auto makes the loaded values read-only,
                // Manual leaves them as they are, and no proxy clears the server and port text.
                // For example, with ProxyType "No Proxy" and a stored ProxyName, the name is
                // loaded above and then emptied here, while the credential fields keep what was
                // loaded.
                if (rbAuto.Checked)
                {
                	rbAuto.Checked=true;
                    txtProxyServer.ReadOnly = true;
                    txtProxyPort.ReadOnly = true;  
                }                                                  
                else if (rbManual.Checked)
                {
                    if (txtProxyServer.Text !="")
                        rbManual.Checked = true;                   
                }                             
                else
                {
                    txtProxyServer.Text = string.Empty;
                    txtProxyPort.Text = string.Empty;
                }                   
            }            
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.LoadProxyDetails: " + err.Message);
            }
        }
        /// <summary>
        /// Right-clicking only sets the tooltip text. The tooltip shows on a later hover, and its
        /// text is looked up by a "Preferences.&lt;control&gt;" key.
        /// </summary>
        private void rbManual_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    toolTip1.SetToolTip(rbManual, TextMessages.ToolTipMessage("Preferences.rbManual"));
                }
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.rbManual_MouseUp: " + err.Message);
            }
        }

        /// <summary>
        /// Same pattern as rbManual_MouseUp, but for the Auto option's tooltip key.
        /// </summary>
        private void rbAuto_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    toolTip1.SetToolTip(rbAuto, TextMessages.ToolTipMessage("Preferences.rbAuto"));
                }
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.rbAuto_MouseUp: " + err.Message);
            }
        }

        /// <summary>
        /// Same right-click tooltip pattern, here for the authenticate checkbox.
        /// </summary>
        private void chkProxyAuthenticate_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    toolTip1.SetToolTip(chkProxyAuthenticate, TextMessages.ToolTipMessage("Preferences.chkProxyAuthenticate"));
                }
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.chkProxyAuthenticate_MouseUp: " + err.Message);
            }
        }

        /// <summary>
        /// A logged-in user gets the upgrade link built from the current user name. Anyone else
        /// gets the UpgradeLink resource, which is opened through Process.Start only when it is not
        /// empty.
        /// </summary>
        private void mnuUpgradeAccount_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (CheckforAppLogin())
                {
                    //-- Show site for Sign Up
                    CallBriveDorWebLinks("upgrade", sUserName);
                }
                else
                {
                    if (ResourceDictionary.Resources.GetResource("UpgradeLink").Length > 0)
                        System.Diagnostics.Process.Start(ResourceDictionary.Resources.GetResource("UpgradeLink"));
                }
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.mnuUpgradeAccount_Click: " + err.Message);
            }
        }
        /// <summary>
        /// Opens the preferences window on request from the menu. The text in the trace message
        /// differs from this handler's name, so search the log for that text.
        /// </summary>
        private void mnuProxySettings_Click(object sender, System.EventArgs e)
        {
            try
            {
                OpenSelectedTab(0);
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.mnuPreferences_Click: " + err.Message);
            }
        }

        /// <summary>
        /// Order matters: the controls are localized and the window is restored first, then
        /// preferences and proxy details are reloaded from disk, and only then is the window shown
        /// and brought forward. Whatever the form held before is overwritten with the saved state.
        /// Any exception here is ignored and not traced.
        /// </summary>
        private void OpenSelectedTab(int index)
        {
            try
            {
                LocalizationUtility.RenderControls(this);

                WindowState = FormWindowState.Normal;

                LoadPreferences();
                LoadProxyDetails();
                // 1 is the Win32 SW_SHOWNORMAL command, which shows and restores the window before
                // it is made the foreground window.
                ShowWindow((int)this.Handle, 1);
                SetForegroundWindow((int)this.Handle);
                this.Focus();
                this.BringToFront();
                // Lets pending window messages run, so the form is drawn and focused before the
                // handler returns.
                Application.DoEvents();
            }
            catch
            {
            }
        }

        private void mnuShutdownIndicator_Click(object sender, System.EventArgs e)
        {
            try
            {
                ApplicationClose();
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.mnuShutdownIndicator_Click: " + err.Message);
            }
        }

        /// <summary>
        /// Shutdown runs in a fixed order: it stops the TCP listener, removes the hook, releases
        /// the application mutex and asks Windows Forms to exit. Kill then ends the process at
        /// once, even if other threads are still running. ReleaseMutex throws if the calling thread
        /// does not own the mutex, and this method has no catch of its own, so that exception goes
        /// to the caller.
        /// </summary>
        private void ApplicationClose()
        {
            if (TCPClientWrapper.Instance != null)
                TCPClientWrapper.Instance.StopListening();

            pUnHook();

            // The null checks let shutdown go on when the listener or the mutex was never created.
            if (m_AppMutex != null)
                m_AppMutex.ReleaseMutex();

            Application.Exit();
            Process.GetCurrentProcess().Kill();
        }



        private void pic_Close_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
            	// Right-click only sets the "minimize to tray" tooltip. Any other button saves the
            	// autocomplete history and hides the form to the tray.
            	if (e.Button == MouseButtons.Right)
                {
                    toolTip1.SetToolTip(pic_Close, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_MINTOTRAY"));
                }
                else
                {
                    // Each of the three blocks keeps a comma-separated history for one field in
                    // AutoComp.ini: if the current text is not yet in the list, it is added and
                    // saved, and the list is then loaded into the field's autocomplete source. For
                    // example, stored "a,b" with text "c" becomes "a,b,c". An empty stored value
                    // gives ",c", which is saved as "c".
                    string str = string.Empty;
                    objUtil.ReadFromIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "ProxySettings", "Server", ref str);
                    List<string> strValues = new List<string>(str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));

                    // Contains compares exact, case-sensitive strings, so "Proxy" and "proxy" are
                    // stored as two entries. Empty entries are removed by the split, so an empty
                    // field is never found. It is appended as a trailing comma, and the Trim then
                    // saves the list unchanged.
                    if (!strValues.Contains(txtProxyServer.Text))
                    {
                        str = str + "," + txtProxyServer.Text;
                        objUtil.WriteIntoIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "ProxySettings", "Server", str.Trim(','));
                    }
                    txtProxyServer.Invalidate();
                    // A new AutoCompleteStringCollection is built each time, so the field offers
                    // every stored entry including the one just added. Empty entries are dropped
                    // when it is rebuilt.
                    if (!string.IsNullOrEmpty(str.Trim(',')))
                    {
                        string[] values = str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection autoCommpleteItem = new AutoCompleteStringCollection();
                        autoCommpleteItem.AddRange(values);
                        txtProxyServer.AutoCompleteCustomSource = autoCommpleteItem;
                    }
                    strValues.Clear();

                    // Same history steps for the port field, stored under the Port key.
                    str = string.Empty;
                    objUtil.ReadFromIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "ProxySettings", "Port", ref str);
                    strValues = new List<string>(str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));

                    if (!strValues.Contains(txtProxyPort.Text))
                    {
                        str = str + "," + txtProxyPort.Text;
                        objUtil.WriteIntoIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "ProxySettings", "Port", str.Trim(','));
                    }

                    txtProxyPort.Invalidate();
                    if (!string.IsNullOrEmpty(str.Trim(',')))
                    {
                        string[] values = str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection autoCommpleteItem = new AutoCompleteStringCollection();
                        autoCommpleteItem.AddRange(values);
                        txtProxyPort.AutoCompleteCustomSource = autoCommpleteItem;
                    }
                    strValues.Clear();

                    // Same history steps for the user name. The password is never written to this
                    // history.
                    str = string.Empty;
                    objUtil.ReadFromIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "ProxySettings", "Username", ref str);
                    strValues = new List<string>(str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));

                    if (!strValues.Contains(txtProxyUsername.Text))
                    {
                        str = str + "," + txtProxyUsername.Text;
                        objUtil.WriteIntoIni(LOCALPATH + IBCOMMON + "\\", "AutoComp.ini", "ProxySettings", "Username", str.Trim(','));
                    }

                    txtProxyUsername.Invalidate();
                    if (!string.IsNullOrEmpty(str.Trim(',')))
                    {
                        string[] values = str.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection autoCommpleteItem = new AutoCompleteStringCollection();
                        autoCommpleteItem.AddRange(values);
                        txtProxyUsername.AutoCompleteCustomSource = autoCommpleteItem;
                    }
                    strValues.Clear();

                    // The tray icon is shown before the form is hidden, so the application can
                    // still be reached while the window is gone.
                    notifyIconTray.Visible = true;
                    this.Hide();
                }
            }

            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.pic_Close_MouseUp: " + err.Message);
            }
        }
        private void pic_Minimize_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Only the left button minimizes; other buttons do nothing.
                if (e.Button == MouseButtons.Left)
                {
                    WindowState = FormWindowState.Minimized;
                }
            }

            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.pic_Minimize_MouseUp: " + err.Message);
            }
        }

        private void lblMPCSettings_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Sets the cursor of the whole form, not just the label. Child controls that have
                // no cursor of their own inherit it.
                this.Cursor = Cursors.Hand;
            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.lblMPCSettings_MouseMove: " + err.Message);
            }
        }

        /// <summary>
        /// Setting Handled to true drops the typed character. Control characters, such as backspace
        /// and the Ctrl+C, Ctrl+V and Ctrl+X codes, still pass. char.IsDigit accepts any Unicode
        /// decimal digit, not only 0 to 9.
        /// </summary>
        private void txtProxyPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // Check for allowed characters
                // Allow numbers
                e.Handled = (!(char.IsDigit(e.KeyChar)) && !char.IsControl(e.KeyChar));

            }
            catch (Exception err)
            {
                objUtil.Write_Trace("Error in Preferences.txtProxyPort_KeyPress: " + err.Message);
            }
        }
        #endregion
    }
}
