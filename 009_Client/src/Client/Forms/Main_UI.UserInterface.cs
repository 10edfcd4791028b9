/*
 * Handles the main form's user-interface events: the portable drive picker, the companion online
 * application, context help, database reindexing, the bandwidth slider and local folder creation.
 * A change of portable drive reads the saved drive from the user profile. It checks the new drive
 * with IsDestPathValid, a write-access test and CheckforfilesinDrive, then saves the drive and
 * refreshes the views and the quota through GetPortableQuato. Several handlers share form state:
 * bPermission links consecutive drive-change events, and m_OperComplete.IsReindexingComplete stops
 * a second reindex from starting. The bandwidth slider and the backup progress panel read
 * AUTOPAUSECHECK the same way to decide which profile section holds BANDWIDTH.
 */
namespace Client.Forms
{
    public partial class Main_UI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Either starts the companion application or brings its window forward, choosing by the
        /// application type in UserDetails (2 or 3). With no install path found, it opens the
        /// DownloadLink resource if that is non-empty. With an install path and any other
        /// application type, the click does nothing.
        /// </summary>
        private void pic_BriveDorOnlineBackup_Click(object sender, System.EventArgs e)
        {
                string strPrevID = "";
                string sPath = "";
                try {
                        // An empty StrPrevID resource leaves strPrevID as "", and GetPathInstalled
                        // is then called with the empty string.
                        if (IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPrevID").Length > 0) {
                                strPrevID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("StrPrevID");
                        }

                        // An empty result counts as "not installed" and sends control to the
                        // DownloadLink branch below.
                        sPath = GetPathInstalled(strPrevID);

                        if (sPath != "") {
                                int hWnd = 0;
                                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2) {
                                        // FindWindow returns 0 when no top-level window has
                                        // exactly this title, which is what decides between
                                        // launching and focusing.
                                        hWnd = FindWindow(null, "BriveDor");
                                        if (hWnd == 0) {
                                                // The current executable name is tried first, then
                                                // the previous one; only when neither file exists in
                                                // the install folder is the fixed web page opened
                                                // instead.
                                                if (System.IO.File.Exists(sPath + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ONLINEAPPEXE"))) {
                                                        System.Diagnostics.Process.Start(sPath + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ONLINEAPPEXE"));
                                                } else if (System.IO.File.Exists(sPath + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("PREV_ONLINEAPPEXE"))) {
                                                        System.Diagnostics.Process.Start(sPath + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("PREV_ONLINEAPPEXE"));
                                                } else {
                                                        System.Diagnostics.Process.Start("https://www.vendor.example/thankyou_win.htm");
                                                }
                                        } else {
                                                // SW_SHOWNORMAL restores a minimised window before
                                                // SetForegroundWindow.
                                                ShowWindow(hWnd, SW_SHOWNORMAL);
                                                SetForegroundWindow(hWnd);
                                        }
                                } else if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 3) {
                                        // Type 3 has a single executable name; when that file is
                                        // missing, the fixed download address is opened.
                                        hWnd = FindWindow(null, "ElmeRa");
                                        if (hWnd == 0) {
                                                if (System.IO.File.Exists(sPath + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ONLINEAPPEXE"))) {
                                                        System.Diagnostics.Process.Start(sPath + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ONLINEAPPEXE"));
                                                } else {
                                                        System.Diagnostics.Process.Start("http://www.vendor.example/downloads/setup.exe");
                                                }
                                        } else {
                                                ShowWindow(hWnd, SW_SHOWNORMAL);
                                                SetForegroundWindow(hWnd);
                                        }
                                }
                        } else if (IDComponent.AppResource.ResourceDictionary.Resources.GetResource("DownloadLink").Length > 0) {
                                System.Diagnostics.Process.Start(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("DownloadLink"));
                        }
                } catch (System.Exception ex) {
                        // Failures in resource lookup, file checks or Process.Start are only
                        // traced, so the click never raises out of the handler.
                        Write_Trace("Error in Main_UI.pic_BriveDorOnlineBackup_Click: " + ex.Message);
                }
        }

        /// <summary>
        /// Returns false when the drive chosen in cmbbox_PortableDrive already appears in the saved
        /// backup source list (BackSetData.txt in the user's folder under IBCOMMON). This stops a
        /// drive from being both source and destination. If the file is missing or Read_File fails,
        /// the drive is accepted.
        /// </summary>
        private bool IsDestPathValid()
        {
                string strLocalSource = "";
                string strSelectedItem = "";
                try {
                        Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                        IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                        if (System.IO.File.Exists(GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + GlobalOp.sUsername + "\\" + "BackSetData.txt") && objUtil.Read_File(GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + GlobalOp.sUsername, "\\BackSetData.txt", ref strLocalSource)) {
                                // With nothing selected, the first item is selected so that an
                                // item can be read. Assigning SelectedIndex changes the combo's
                                // selection as a side effect.
                                if (cmbbox_PortableDrive.SelectedIndex < 0) {
                                        cmbbox_PortableDrive.SelectedIndex = 0;
                                }
                                // Items are compared as bare letters with ":\" appended, so an
                                // item "E" is searched for as "E:\".
                                strSelectedItem = cmbbox_PortableDrive.Items[cmbbox_PortableDrive.SelectedIndex].ToString().Trim();
                                // An empty or whitespace-only source list cannot contain the
                                // drive, so the drive is accepted.
                                if (strLocalSource.Trim() == "") {
                                        return true;
                                }

                                // Three tests each reject the drive: a line, split on CR, LF or
                                // backspace and trimmed, equals the drive root; the last three
                                // characters contain it; or the text contains GetPortablePath().
                                // Example: source "C:\Docs\r\nE:\" with item "E" gives a line
                                // "E:\", so the result is false.
                                if (System.Array.Exists(strLocalSource.Split(new char[] { '\r', '\n', '\b' }), s => s.Trim() == strSelectedItem + ":\\") || (strLocalSource.Substring(strLocalSource.Length - 3).Contains(strSelectedItem + ":\\")) || (strLocalSource.Contains(GetPortablePath())))
                                {
                                        return false;
                                }
                        }
                        return true;

                } catch (System.Exception ex) {
                        Write_Trace("Error in Main_UI.IsDestPathValid: " + ex.Message);
                        // An exception also yields false, so the caller shows the "can't select"
                        // message rather than saving the drive.
                        return false;
                }
        }
        /// <summary>
        /// Validates a new portable drive choice and saves it to the user profile under
        /// "PortableDrive". When any check rejects it, the combo text is set back to the saved
        /// drive and nothing is written.
        /// </summary>
        private void cmbbox_PortableDrive_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
                string sDrive = "";

                // While the form is hidden or no user is logged in, changes are neither checked
                // nor saved.
                if (!this.Visible || !Client.Utility.UserDetails.GetUserDetailsObj().bLogedin) {
                        return;
                }

                Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                // This profile is read from GlobalOp.sLogPath plus IBCOMMON, and the same location
                // is used for the write below.
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref sDrive);

                if (sDrive.Length > 0) {
                        // Only the first character of the saved value is kept as the drive letter,
                        // for example "E:\" becomes "E".
                        sDrive = sDrive[0].ToString();
                }
                // bPermission is set just before the text is put back after a failed write-access
                // test. The next call that sees the saved drive again returns once without saving
                // and clears the flag.
                if (sDrive.ToLowerInvariant() == cmbbox_PortableDrive.Text.ToLowerInvariant() && bPermission) {
                        bPermission = false;
                        return;
                }

                // With no saved drive, all checks are skipped and the new choice is written
                // straight to the profile.
                if (sDrive != "") {
                        if (!IsDestPathValid()) {
                                UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_CANTSELECTPDRIVELOCATION"), cmbbox_PortableDrive.Text), "", UserControls.MessageBoxFormButtons.OK);
                                // Setting Text back to the saved letter undoes the user's
                                // selection in the combo.
                                cmbbox_PortableDrive.Text = sDrive;
                                return;
                        } else {
                                // Choosing the drive that is already saved leaves nothing to write
                                // or refresh.
                                if (sDrive == cmbbox_PortableDrive.Text.Trim()) {
                                        return;
                                }
                                // Write access is tested on the portable folder of the new drive,
                                // for example "F:\" followed by strPortablePath and a trailing
                                // backslash.
                                if (!objUtil.ChkforWriteAccess_Folder(cmbbox_PortableDrive.Text + ":\\" + Client.Utility.UserDetails.strPortablePath + "\\")) {
                                        bPermission = true;
                                        UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), cmbbox_PortableDrive.Text), "", UserControls.MessageBoxFormButtons.OK);
                                        cmbbox_PortableDrive.Text = sDrive;
                                        return;
                                }
                                // CheckforfilesinDrive looks at the old drive. When it returns
                                // true, the user confirms the move with both letters in the
                                // message, and answering No keeps the old drive.
                                if (CheckforfilesinDrive(sDrive, GlobalOp, objUtil)) {
                                        if ((UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_CHANGELOCALBKPLOCATION"), new string[] { sDrive, cmbbox_PortableDrive.Text }), "", UserControls.MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.No)) {
                                                cmbbox_PortableDrive.Text = sDrive;
                                                return;
                                        }
                                }
                        }

                }
                // The profile is written before the refresh calls, so they run with the new drive
                // already saved.
                objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", cmbbox_PortableDrive.Text);
                DisplayMPCname();
                RefreshClickFromRestoreTabHeader(sender, e);

                GetPortableQuato();
        }

        /// <summary>
        /// Calls EVSDelete.DeleteFolder on the user's folder under the portable path of the given
        /// drive and passes its boolean result back. The EVSDelete object is built over
        /// listView_Search. Any exception is traced and gives false, which lets the drive change go
        /// ahead without asking.
        /// </summary>
        private bool CheckforfilesinDrive(string strDriveLetter, Client.Utility.GlobalOperation GlobalOp, IDComponent.Utility.Util objUtil)
        {
                try {
                        Client.ClientEVSOperations.EVSDelete objDelete = new Client.ClientEVSOperations.EVSDelete(ref listView_Search, true, null, true);
                        if (objDelete.DeleteFolder(strDriveLetter + ":\\" + Client.Utility.UserDetails.strPortablePath + "\\" + GlobalOp.sUsername, false, objUtil,true)) {
                                return true;
                        } else {
                                return false;
                        }
                } catch (System.Exception ex) {
                        Write_Trace("Error in Main_UI.CheckforfilesinDrive: " + ex.Message);
                        return false;
                }
        }

        /// <summary>
        /// Fetches the size of the "/" folder through EVSGetFolderSize with objGlobal and shows the
        /// same text on both the local and online backup controls. If the fetch throws, the error
        /// is traced and both controls keep their previous quota text.
        /// </summary>
        public void GetPortableQuato()
        {
                string sQuato = "";
                try {
                        Client.ClientEVSOperations.EVSGetFolderSize objFileClSize = new Client.ClientEVSOperations.EVSGetFolderSize("/", objGlobal, true);
                        sQuato = objFileClSize.cont_GetFolderSize(false);
                        // An empty size string is shown as "0 KB" rather than as a blank label.
                        if (sQuato == "") {
                                sQuato = "0 KB";
                        }
                        LocalBackupControl.SetLocalQuota(sQuato);
                        OnlineBackupControl.SetLocalQuota(sQuato);
                        
                } catch (System.Exception ex) {
                        Write_Trace("GetPortableQuato :  " + ex.Message);
                }
        }

        /// <summary>
        /// Reports whether restore-to-original-location is checked, and gives false if reading the
        /// checkbox throws.
        /// </summary>
        public bool GetRestore2OriginalStatus()
        {
                try {
                        return chkRestoreOrigLoc.Checked;
                } catch (System.Exception ex) {
                        Write_Trace("GetRestore2OriginalStatus :  " + ex.Message);
                        return false;
                }
        }

        private void lblStorageSpace_SizeChanged(object sender, System.EventArgs e)
        {
                try {
                        // Keeps the label's right edge 20 px left of the picture and 6 px below
                        // its top, whatever the text width. Example: picture Left 500 and label
                        // width 120 give X = 360.
                        lblStorageSpace.Location = new System.Drawing.Point(pic_BriveDorOnlineBackup.Left - lblStorageSpace.Width - 20, pic_BriveDorOnlineBackup.Top + 6);
                } catch (System.Exception ex) {
                }
        }
        private void lblStorageSpace_Click(object sender, System.EventArgs e)
        {
                GetPortableQuato();
        }
        /// <summary>
        /// Runs DBRecreation on a worker thread after the user confirms. IsReindexingComplete
        /// serves as a re-entry guard: it is cleared before the prompt and set back to true on
        /// every exit path.
        /// </summary>
        private void mnu_Reindex_Click(object sender, System.EventArgs e)
        {
                Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                try {
                        // A reindex is already running, so a second click, even one processed
                        // during the DoEvents loop below, starts nothing.
                        if (!m_OperComplete.IsReindexingComplete) {
                                return;
                        }
                        m_OperComplete.IsReindexingComplete = false;
                        if (UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ARRANGEANDVERIFYPDATA"), "", UserControls.MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
                                Client.Utility.WriteLog objWriteLog = new Client.Utility.WriteLog();
                                // The work runs on a separate thread while the UI thread waits in
                                // the loop below.
                                System.Threading.Thread objThread = new System.Threading.Thread((System.Threading.ThreadStart)( () => objWriteLog.DBRecreation()));
                                objThread.Start();
                                {
                                        ShowProcessing(true, UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_REINDEX_DB"));
                                        // The drive list stays disabled for the run, so no drive
                                        // change can start while the database is being rebuilt.
                                        cmbbox_drivelist.Enabled = false;
                                        // Polling every 20 ms with DoEvents keeps the window
                                        // painting and responding until the worker thread ends.
                                        do {
                                                System.Threading.Thread.Sleep(20);
                                                System.Windows.Forms.Application.DoEvents();
                                        } while (objThread.IsAlive);
                                }
                                // The quota and the remote tree are refreshed only after the
                                // worker has finished, so they reflect the rebuilt data.
                                m_OperComplete.IsReindexingComplete = true;
                                GetPortableQuato();
                                RefreshTree(_treeView_Remote);
                        }
                        // This also clears the guard when the user answered No.
                        m_OperComplete.IsReindexingComplete = true;

                } catch (System.Exception ex) {
                        // The guard is released on failure too; otherwise no later reindex could
                        // start.
                        m_OperComplete.IsReindexingComplete = true;
                        Write_Trace("mnu_Reindex_Click: " + ex.Message);
                }
        }

    
        private void cmbbox_PortableDrive_Click(object sender, System.EventArgs e)
        {
        }

        private void FilterLogFiles_SelectedIndexChanged(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        private void cmbbox_PortableDrive_Click_1(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the help page for the current tab and sub-view. Most links are Util.HelpURL
        /// followed by a resource suffix, and they open only when both parts are non-empty. The
        /// local backup, sync and advanced links are format templates whose {0} is filled with
        /// strCurLanguageCode; for example, a template ending "/{0}/help.htm" with code "en" ends
        /// "/en/help.htm".
        /// </summary>
        private void pictHelp_Click(object sender, System.EventArgs e)
        {
                try {
                        if (tab_MainTabCntrl.SelectedTab == Backuptabpage) {
                                // isLocalBackupSelected chooses between the local backup template
                                // and the online backup link.
                                if (isLocalBackupSelected) {
                                        if (!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpLocalBackup"))) {
                                                System.Diagnostics.Process.Start(string.Format(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpLocalBackup"), strCurLanguageCode));
                                        }
                                }
                                else if ((!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpBackupLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL))) {
                                        System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpBackupLink"));
                                }
                        } else if (tab_MainTabCntrl.SelectedTab == Restoretabpage) {
                                // On the restore tab, the search panel takes priority over the
                                // trash panel, and the plain restore page is the fallback.
                                if (pnl_SearchIcons.Visible) {
                                        if ((!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSearchLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL))) {
                                                System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSearchLink"));
                                        }
                                } else if (pnl_TrashIcons.Visible) {
                                        if ((!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpTrashLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL))) {
                                                System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpTrashLink"));
                                        }
                                } else {
                                        if ((!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpRestoreLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL))) {
                                                System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpRestoreLink"));
                                        }
                                }
                        } else if (tab_MainTabCntrl.SelectedTab == Synctabpage) {
                                if (!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSyncLink"))) {
                                        System.Diagnostics.Process.Start(string.Format(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSyncLink"), strCurLanguageCode));
                                }
                        } else if (tab_MainTabCntrl.SelectedTab == Schtabpage) {
                                if (schControl.Visible) {
                                        // Scheduled restore is told apart from the schedule page
                                        // only by comparing the header text with the localized
                                        // MSG_SCHRESTORE string, so the header must be set to
                                        // exactly that text.
                                        if (lbl_Header.Text == UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHRESTORE")) {
                                                if ((!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSchRestoreLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL))) {
                                                        System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSchRestoreLink"));
                                                }
                                        } else {
                                                if ((!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSchLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL))) {
                                                        System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSchLink"));
                                                }
                                        }

                                } else {
                                        if ((!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpLogLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL))) {
                                                System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpLogLink"));
                                        }
                                }
                        }	else if (tab_MainTabCntrl.SelectedTab == Servertabpage)
                        {
                                // The link is chosen from the advanced control's current screen. A
                                // screen with no mapping yields an empty string, so nothing is
                                // opened.
                                var advHelpLink = string.Format(GetAdvanceHelpLink(advancedBackup1.CurrentScreen), strCurLanguageCode);
                                if(!string.IsNullOrEmpty(advHelpLink))
                                {
                                    System.Diagnostics.Process.Start(advHelpLink);
                                }
                        }
                        else if (tab_MainTabCntrl.SelectedTab == Settingstabpage)
                        {
                                if ((!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSettingsLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL))) {
                                        System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpSettingsLink"));
                                }
                        } else {
                                // The default link is opened only when both the resource and
                                // Util.HelpURL are non-empty.
                                if (IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpDefaultLink").Length > 0) {
                                        if ((!string.IsNullOrEmpty(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpDefaultLink"))) && (!string.IsNullOrEmpty(IDComponent.Utility.Util.HelpURL))) {
                                                System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HelpDefaultLink"));
                                        }
                                }
                        }
                } catch (System.Exception ex) {
                        // Errors here are traced through a freshly built Util object instead of
                        // the form's Write_Trace.
                        Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                        IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                        objUtil.Write_Trace("Error in Main_UI.pictHelp_Click: " + ex.Message);
                }

        }

        /// <summary>
        /// Maps each AdvanceScreen value to its help resource key. A value not listed returns
        /// string.Empty, which the caller takes as "no help page".
        /// </summary>
        private string GetAdvanceHelpLink(AdvanceBackup.AdvanceScreen advScreen)
        {
                var helpLink = string.Empty;
                switch(advScreen)
                {
                        case AdvanceBackup.AdvanceScreen.AdvanceHome:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpHome");
                                break;
                        case AdvanceBackup.AdvanceScreen.SqlBackup:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpSqlBkp");
                                break;
                        case AdvanceBackup.AdvanceScreen.SqlRestore:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpSqlRst");
                                break;
                        case AdvanceBackup.AdvanceScreen.ExchangeBackup:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpExchBkp");
                                break;
                        case AdvanceBackup.AdvanceScreen.ExchangeRestore:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpExchRst");
                                break;
                        case AdvanceBackup.AdvanceScreen.DataBackup:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpBrickBkp");
                                break;
                        case AdvanceBackup.AdvanceScreen.DataRestore:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpBrickRst");
                                break;
                        case AdvanceBackup.AdvanceScreen.OracleBackup:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpOraBkp");
                                break;
                        case AdvanceBackup.AdvanceScreen.OracleRestore:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpOraRst");
                                break;
                        case AdvanceBackup.AdvanceScreen.HyperVBackup:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpHypVBkp");
                                break;
                        case AdvanceBackup.AdvanceScreen.HyperVRestore:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpHypVRst");
                                break;
                        case AdvanceBackup.AdvanceScreen.ShadowBackup:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpShpBkp");
                                break;
                        case AdvanceBackup.AdvanceScreen.ShadowRestore:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpShpRst");
                                break;
                        case AdvanceBackup.AdvanceScreen.SystemImageBackup:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpSysBkp");
                                break;
                        case AdvanceBackup.AdvanceScreen.SystemImageRestore:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpSysRst");
                                break;
                        case AdvanceBackup.AdvanceScreen.VmwareBackup:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpVmWBkp");
                                break;
                        case AdvanceBackup.AdvanceScreen.VmwareRestore:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpVmWVRst");
                                break;
                        case AdvanceBackup.AdvanceScreen.Office365Backup:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpOffice365Bkp");
                                break;
                        case AdvanceBackup.AdvanceScreen.Office365Restore:
                                helpLink = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("AdvHelpOffice365VRst");
                                break;
                } return helpLink;
        }

        private void pictHelp_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
         try {
                // The help icon uses three images: pressed on mouse down, hover on mouse hover,
                // and normal on mouse up and on leave.
                pictHelp.Image = Backup.Properties.Resources.ide_ico_help_clk;
               } catch ( System.Exception ex ) {
            }
        }

        private void pictHelp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
               try {
                pictHelp.Image = Backup.Properties.Resources.ide_ico_help_nor;
                } catch ( System.Exception ex ) {
            }
        }

        private void pictHelp_MouseHover(object sender, System.EventArgs e)
        {
                try {
                            pictHelp.Image = Backup.Properties.Resources.ide_ico_help_ovr;
                            // The tooltip is set on each hover from the localized MSG_ONLINE_HELP
                            // text.
                            toolTips.SetToolTip(pictHelp, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_ONLINE_HELP"));
                        } catch {
            }
        }

        private void pictHelp_MouseLeave(object sender, System.EventArgs e)
        {
                try {
                pictHelp.Image = Backup.Properties.Resources.ide_ico_help_nor;
            } catch ( System.Exception ex ) {
            
            }
        }

        /// <summary>
        /// Offers an account upgrade only when IsShowUpgradeSubAcc is true and the application type
        /// in UserDetails is 1 or 4. For other types, nothing is shown.
        /// </summary>
        public void DisplayQuaotaUpgradeConfirmation()
        {
                Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                try {
                        if (IsShowUpgradeSubAcc()) {
                                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 4) {
                                        // The dialog offers OK and Cancel, and its result is
                                        // compared with DialogResult.OK.
                                        if (UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_UPGRADEACCOUNT"), "", UserControls.MessageBoxFormButtons.OKCancel) == System.Windows.Forms.DialogResult.OK) {
                                                UpgradeAccount();
                                        }
                                }
                        }
                } catch (System.Exception ex) {
                        Write_Trace("DisplayQuaotaUpgradeConfirmation: " + ex.Message);
                }
        }

        /// <summary>
        /// Runs a continuation login for the given user, using the current proxy status and the
        /// bSync flag, and tags the call "Quota". Failures are traced and not passed to the caller.
        /// </summary>
        public void Execute_Cont_Login(string sUserName, string sPassword, bool bSync)
        {
                string sPresetDrvChk = "";
                bool bFlag = false;
                try {
                        Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                        IDComponent.Connect.Authentication Auth = new IDComponent.Connect.Authentication(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                        Auth.bSync = bSync;
                        bFlag = GlobalOp.GetProxyStatus();
                        IDComponent.Connect.SyncLoginOutData syncLoginOutData = new IDComponent.Connect.SyncLoginOutData();
                        Auth.Cont_login(sUserName, sPassword, bFlag, ref sPresetDrvChk, ref syncLoginOutData, "Quota");
                } catch (System.Exception ex) {
                        Write_Trace("Error in main_UI.Execute_Cont_Login: " + ex.Message);
                }
        }

        private void lbl_WaterMarkBkpset_Click(object sender, System.EventArgs e)
        {
                // Only a logged-in user is offered a default backup set; passing false means no
                // backup-start prompt follows.
                if (Client.Utility.UserDetails.GetUserDetailsObj().bLogedin) {
                        SetDefaultBackupSet(false);
                }
        }

        /// <summary>
        /// Asks whether to create the default backup set when no files are selected. With
        /// IsBackupStarted true and both answers Yes, the backup is then started with
        /// pictBackup_Now.
        /// </summary>
        private void SetDefaultBackupSet(bool IsBackupStarted)
        {
                try {
                        if (UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_NOFILESSELECTEDFORBKP"), IDComponent.Utility.Util.ProductName), "", UserControls.MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
                                CreateDefaultBackupset();
                                if (IsBackupStarted) {
                                       if (UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_CONTINUEBKP"), "", UserControls.MessageBoxFormButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
                                               pictBackup_Now();
                                    }
                                }
                        }
                } catch (System.Exception ex) {
                        Write_Trace("Error in lbl_WaterMarkBkpset_Click: " + ex.Message);
                }
        }
        /// <summary>
        /// Toggles visual help for the current tab. If any of the three help pictures is already
        /// visible, the click calls CloseDisconnectForm instead of showing help.
        /// </summary>
        private void lbl_VisualHelp_Click(System.Object sender, System.EventArgs e)
        {
                try {
                        if (pict_VisualBkp1.Visible || pict_VisualRest1.Visible || pic_VisHlpSch1.Visible) {
                                CloseDisconnectForm();
                        } else if (tab_MainTabCntrl.SelectedTab == Backuptabpage) {
                                ShowHideVisualImg(true, "Backup",true);
                        } else if (tab_MainTabCntrl.SelectedTab == Restoretabpage) {
                                // The restore help is shown only while the remote tree is visible.
                                if (_treeView_Remote.Visible) {
                                        ShowHideVisualImg(true, "Restore", true);
                                }
                        } else if (tab_MainTabCntrl.SelectedTab == Schtabpage) {
                                if (lbl_Header.Text == UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SCHRESTORE")) {
                                        // Localized images replace the schedule help pictures; a
                                        // null lookup leaves the previous image in place.
                                        System.Drawing.Image SchRst_Hlp1_image = (System.Drawing.Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_schRst_vh01");
                                        if (SchRst_Hlp1_image != null) {
                                                pic_VisHlpSch1.Image = SchRst_Hlp1_image;
                                        }
                                        SchRst_Hlp1_image = (System.Drawing.Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_schRst_vh02");
                                        if (SchRst_Hlp1_image != null) {
                                                pic_VisHlpSch2.Image = SchRst_Hlp1_image;
                                        }
                                } else {
                                        System.Drawing.Image Bkp_Hlp1_image = (System.Drawing.Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_sched_vh01");
                                        if (Bkp_Hlp1_image != null) {
                                                pic_VisHlpSch1.Image = Bkp_Hlp1_image;
                                        }
                                        Bkp_Hlp1_image = (System.Drawing.Image)UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_sched_vh02");
                                        if (Bkp_Hlp1_image != null) {
                                                pic_VisHlpSch2.Image = Bkp_Hlp1_image;
                                        }
                                }
                                ShowHideVisualImg(true, "schedule", true);
                        }
                } catch (System.Exception ex) {
                        Write_Trace("Error in lbl_VisualHelp_Click: " + ex.Message);
                }
        }

        /// <summary>
        /// Shows the slider value as a percentage and saves it as BANDWIDTH. When AUTOPAUSECHECK is
        /// "1" it goes to the AUTOPAUSE section, otherwise to the section held in ELMERAIDRIVE.
        /// panelBackupProg_VisibleChanged reads it back by the same rule. Both handlers use
        /// GlobalOp.sAppPath as the profile base, unlike the portable drive handler, which uses
        /// sLogPath.
        /// </summary>
        private void sliderBandwidth_Scroll(object sender, System.EventArgs e)
        {
                Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
                string sIsCheck = "";
                try {
                        lbl_BWPercentage.Text = sliderBandwidth.Value.ToString() + "%";
                        objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOPAUSECHECK", ref sIsCheck);
                        if (sIsCheck.Trim() == "1") {
                                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTH", sliderBandwidth.Value.ToString());
                        } else {
                                objUtil.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BANDWIDTH", sliderBandwidth.Value.ToString());
                        }
                } catch (System.Exception ex) {
                        Write_Trace("Error in Mani_UI sliderBandwidth_Scroll: " + ex.Message);
                }
        }

        /// <summary>
        /// Loads the saved bandwidth into the slider and its label whenever the progress panel's
        /// visibility changes, choosing the section by AUTOPAUSECHECK exactly as
        /// sliderBandwidth_Scroll does.
        /// </summary>
        private void panelBackupProg_VisibleChanged(object sender, System.EventArgs e)
        {
                string strBandwidth = "";
                string sIsCheck = "";
                Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);

                try {
                        objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOPAUSECHECK", ref sIsCheck);
                        if (sIsCheck.Trim() == "1") {
                                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTH", ref strBandwidth);
                        } else {
                                objUtil.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BANDWIDTH", ref strBandwidth);
                        }

                        if (strBandwidth != "") {
                                lbl_BWPercentage.Text = strBandwidth + "%";
                                // The text goes through ConvertToType "int16" and then
                                // short.Parse; for example, "75" sets the slider to 75 and the
                                // label to "75%".
                                sliderBandwidth.Value = (int)short.Parse(IDComponent.Utility.Util.ConvertToType("int16", strBandwidth));
                        } else {
                                // With no saved value, the slider shows full bandwidth, 100%.
                                lbl_BWPercentage.Text = "100%";
                                sliderBandwidth.Value = 100;
                        }
                } catch (System.Exception ex) {
                        Write_Trace("Error in Mani_UI panelBackupProg_VisibleChanged: " + ex.Message);
                }
        }

        private void lblBkpTimeElapsed_VisibleChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Handles key presses in the new-folder editor. It returns true only when the folder has
        /// been created under the path of the selected tree node.
        /// </summary>
        public bool CreateLocalDirectory(System.Windows.Forms.KeyPressEventArgs e, TreeView.Controls.Tree.TreeViewAdv _treeView, string sFolderName, System.Windows.Forms.ContextMenuStrip mnu)
        {
                string sLabelNewFolder = "";
                string strPathNoSlash = string.Empty;
                try {
                        // Forbidden path characters, the dot and control character 15 are
                        // swallowed by setting Handled, so they never reach the name.
                        if (e.KeyChar == (char)15 || e.KeyChar == '/' || e.KeyChar == '\\' || e.KeyChar == '<' || e.KeyChar == '>' || e.KeyChar == '/' || e.KeyChar == '\\' || e.KeyChar == ':' || e.KeyChar == '*' || e.KeyChar == '?' || e.KeyChar == '<' || e.KeyChar == '>' || e.KeyChar == '|' || e.KeyChar == '"' || e.KeyChar == '.') {
                                e.Handled = true;
                                return false;
                        } else if (e.KeyChar == 13 && sFolderName.Trim() != "") {
                                if (_treeView.SelectedNode == null)
                                {
                                    return false;
                                }
                                Client.TreeViews.BaseItem bs =(Client.TreeViews.BaseItem)_treeView.SelectedNode.Tag;
                                if (bs == null)
                                {
                                    return false;
                                }
                                // The context menu is hidden before any message box can appear.
                                mnu.Hide();

                                // A one-character node text is taken as a drive letter, so "D"
                                // becomes "D:", and the new folder "New" gives "D:\New".
                                if (bs.ToString().Length == 1) {
                                        sLabelNewFolder = bs.ToString() + ":";
                                } else {
                                        sLabelNewFolder = bs.ToString();
                                }
                                strPathNoSlash = sLabelNewFolder + "\\";
                                sLabelNewFolder = sLabelNewFolder + "\\" + sFolderName.Trim();
                                char[] invalidChars = "\\/:*?\"<>|".ToCharArray();
                                // The key filter sees only the current key, so the whole name is
                                // checked again for invalid characters before anything is created.
                                if (sFolderName.Trim().IndexOfAny(invalidChars) >= 0) {
                                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FOLDERNAMECHAR"), "", UserControls.MessageBoxFormButtons.OK);
                                        return false;
                                }


                                // Folders are created only under non-file nodes; selecting a file
                                // returns false.
                                if (!bs.IsFile) {
                                        // An existing folder with the same name is reported, not
                                        // overwritten, and the method returns false.
                                        if (System.IO.Directory.Exists(sLabelNewFolder))
                                        {
                                                UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FOLDERCANTCREATE"), sLabelNewFolder), "", UserControls.MessageBoxFormButtons.OK);
                                                return false;
                                        }
                                        Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                                        IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
                                        // Write access is tested on the new folder's path before
                                        // it is created; on denial, the message shows the parent
                                        // path, for example "D:\".
                                        if (objUtil.ChkforWriteAccess_Folder(sLabelNewFolder))
                                        {
                                                System.IO.Directory.CreateDirectory(sLabelNewFolder);
                                                return true;
                                        }
                                       else
                                      {
                                             UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), strPathNoSlash), "", UserControls.MessageBoxFormButtons.OK);
                                             return false;
                                        }
                                } else {
                                        return false;
                                }
                        } else {
                                return false;
                        }
                } catch (System.Exception ex) {
                        Write_Trace("Error in CreateDirectory: " + ex.Message);
                        return false;
                }
        }
    }
}
