/*
 * Drives the VMware screen for both backup selection and restore. For backup, Launch shows the
 * login dialog and builds the VM tree from the login's VirtualMachines strings, through
 * UpdateDictionaryEsx/FillVMBackupListTree for ESX or FillVMBkpTreeListvCenter for vCenter.
 * SelectionRetain then re-ticks saved VMs, and Schedule Now calls SaveBackupSet before raising
 * LaunchSchedulerScreen. For restore, the user picks a folder whose last component is
 * IBIDVMWAREDATA, and FillRestoreTreeVcenter builds a datacenter/host/VM/disk tree from its
 * subfolders. btnResore_Click collects the checked disks, saves the login to vmwrst.ini and starts
 * bgVMwRestore, whose DoWork requests a VDDK download, creates each VM and hands every disk to
 * DoVMwareRestore. The login fields, SeparatorHash and the static UNC credential properties are
 * shared by all these paths, and objUtil exists only once Launch has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using IDComponent.Utility;
using AdvanceBackup.VMware;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using IDComponent.TCP;
using IDComponent.AppResource;
using System.IO.Compression;


namespace AdvanceBackup.VMWare
{
    public partial class VMwareControl : UserControl
    {
        #region Launch Section
        private List<string> lstCheckedItems = new List<string>();
        /// <summary>
        /// Checked restore disk paths with the "vmdk=" prefix removed, filled by btnResore_Click;
        /// when Launch runs again during a restore, CheckRecursive uses them to re-tick the
        /// matching VM nodes.
        /// </summary>
        private List<string> lstRestoreCheckedItems = new List<string>();

        /// <summary>
        /// Host login values. Launch fills them from the login dialog, or from vmwrst.ini through
        /// CheckForEmptyValues when a restore marker exists. strLiginIP also forms the backup-set
        /// name.
        /// </summary>
        private string strLiginIP = string.Empty;
        private string strLoginPort = string.Empty;
        private string strLoginUserName = string.Empty;
        private string strLoginPassword = string.Empty;
        /// <summary>
        /// The version prefix picks the disk tool: values starting 6.5, 6.7, 7.0 or 8.0 use "bin
        /// 6.5\vmdisk6.5.exe", and all others use "bin\vmdisk.exe".
        /// </summary>
        private string strVMVersion = string.Empty;
        /// <summary>
        /// Restore source folder, taken from txtBackupDir in btnResore_Click and possibly rewritten
        /// to a UNC form there; DoWork appends each VM's folder to it.
        /// </summary>
        private string strVMBackupDir = string.Empty;
        /// <summary>
        /// INI file and section names, looked up by key in the resource dictionary in the
        /// constructor and used for every ReadUserProfile/WriteUserProfile call.
        /// </summary>
        private string IBWINIDRIVEINI = string.Empty;
        private string IBWINSERVERINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBCOMMON = string.Empty;
        /// <summary>
        /// Field separators for the VM strings and backup INI keys, each built from a fixed
        /// character code. The restore browse handlers switch them to "#" and "--" unless
        /// viminfo.ini says New_power Backup=yes, and Launch restores the defaults.
        /// </summary>
        private string SeparatorHash = Convert.ToChar(0x06).ToString();
        private string SeparatorHypen = Convert.ToChar(0x09).ToString();
        /// <summary>
        /// Timestamped session name from Util.CreateTimeStampFile; it names the restore session log
        /// and is passed to WriteToXMLFile.
        /// </summary>
        private string sSessionlog = string.Empty;

        /// <summary>
        /// Designer controls must exist before any field below is touched, so InitializeComponent
        /// runs first. Failures in the rest are swallowed so the control is still created.
        /// </summary>
        public VMwareControl()
        {
            InitializeComponent();
            try
            {
                IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
                ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
                IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
                IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
                // Folder name that a chosen restore folder must end with; the browse and
                // network-link handlers reject any other folder.
                IBIDVMWAREDATA = Constants.VMWARE_BKP_FOLDER;

                VMWareBkset = string.Empty;

                // Localized captions are applied only when the chosen language is not en-US;
                // English comes from the designer text.
                if (IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage != "en-US")
                {
                    UserControls.Utility.LocalizationUtility.RenderControls(this);
                }

                // Owner-drawn text lets tvVMwareRestore_DrawNode remove check boxes from host,
                // datacenter and disk rows, so only VM rows keep one.
                this.tvVMwareRestore.DrawMode = TreeViewDrawMode.OwnerDrawText;
                this.tvVMwareRestore.DrawNode += new DrawTreeNodeEventHandler(tvVMwareRestore_DrawNode);
                treeListViewCtrl1.TreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;

                // The restore worker is created here rather than in the designer. DoWork performs
                // the whole restore off the UI thread, and RunWorkerCompleted restores the UI and
                // removes the marker files.
                bgVMwRestore = new BackgroundWorker();
                bgVMwRestore.DoWork += new DoWorkEventHandler(bgVMwRestore_DoWork);
                bgVMwRestore.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgVMwRestore_RunWorkerCompleted);
                // rbOnlineBkp is checked in the designer, so this call applies the online-mode
                // label and layout. Its SelectionRetain call returns at once because objUtil is
                // still null until Launch runs.
                rbOnlineBackup_CheckedChanged(null, null);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Client Service UNC Path Verification Methods

        // These 2 flags added to check if we have actually received the correct TCP responses or not. 
        // If we receive any other TCP response of same id type, then continuously wait for actual TCP response.
        bool bNetUseRespReceived = false;
        /// <summary>
        /// Set once a VDDKDownload response has been handled; the wait loop in bgVMwRestore_DoWork
        /// polls it, together with the vddk.txt file.
        /// </summary>
        bool bVDDKDownloadRespReceived = false;

        /// <summary>
        /// Receives every TCP message while subscribed. Any AdvanceBackupResponse first signals
        /// StopServicePolling with "0", the counterpart of the "1" sent with each request. The
        /// response is then dispatched on CommandType, and the matching flag is set only after its
        /// handler returns, so a waiting loop resumes after the handler's work and its two-second
        /// pause.
        /// </summary>
        private void Instance_MessageReceived(object sender, TCPMessage message)
        {
            // Calls from a background thread are re-sent synchronously to the UI thread with the
            // same arguments, so the rest always runs on the control's thread.
            if (this.InvokeRequired)
            {
                //Invoke a method to update the UI on the main UI thread
                this.Invoke(new MessageReceivedEventHandler(Instance_MessageReceived), sender, message);
                return;
            }

            if (message is AdvanceBackupResponse)
            {
                if (StopServicePolling != null)
                    StopServicePolling(this, new Util.StatusEventArgs("0"));

                var tempMessage = message as AdvanceBackupResponse;
                if (tempMessage.CommandType == AdvanceCommands.NetUseCommand)
                {
                    HandleNetUseCommandResponse(tempMessage.IsSuccess, tempMessage.ErrorMessage, Convert.ToString(tempMessage.Response));
                    bNetUseRespReceived = true;
                }
                else if (tempMessage.CommandType == AdvanceCommands.VDDKDownload)
                {
                    HandleVDDKDownloadResponse(tempMessage.IsSuccess, tempMessage.ErrorMessage);
                    bVDDKDownloadRespReceived = true;
                }
            }
        }
        /// <summary>
        /// Static so the handler and the worker see one value; DoWork resets it before each request
        /// and sets it again if vddk.txt reports true.
        /// </summary>
        public static bool bVDDKDownLoadSuccess { get; set; }
        /// <summary>
        /// A failed download shows the service's message unless it is empty or is the cancellation
        /// text, then returns. Success sets the static flag, waits two seconds and detaches this
        /// control's handler; removing a new delegate works because delegates compare equal by
        /// target and method.
        /// </summary>
        private void HandleVDDKDownloadResponse(bool IsSuccess, string ErrorMessage)
        {
            try
            {
                objUtil.Write_Trace("VMWareControl: Received AdvanceBackupResponse for HandleVDDKDownloadResponse TCP message.");
                if (!IsSuccess)
                {
                    if ((!ErrorMessage.Contains("Operation Cancelled by User. Form was closed while operation was in progress.")) && (!string.IsNullOrEmpty(ErrorMessage)))
                        UserControls.MessageBoxForm.Show(ErrorMessage);
                    return;
                }
      
                bVDDKDownLoadSuccess = true;
                System.Threading.Thread.Sleep(2000);
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// A failed NetUseCommand shows the error unless it is the cancellation text. A non-empty
        /// returned path becomes strNewUNC and is added to NewUNCList, which lets CloseConnections
        /// remove that connection later; the handler is then detached.
        /// </summary>
        private void HandleNetUseCommandResponse(bool IsSuccess, string ErrorMessage, string uncPath)
        {
            try
            {
                objUtil.Write_Trace("VMWareControl: Received AdvanceBackupResponse for NetUseCommand TCP message.");
                if (!IsSuccess)
                {
                    if (!ErrorMessage.Contains("Operation Cancelled by User. Form was closed while operation was in progress."))
                    {
                        UserControls.MessageBoxForm.Show(ErrorMessage);
                    }
                    return;
                }
                if (!string.IsNullOrEmpty(uncPath) && !string.IsNullOrEmpty(uncPath))
                {
                    strNewUNC = uncPath;
                    NewUNCList.Add(strNewUNC);
                    System.Threading.Thread.Sleep(2000);
                    TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                }
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Drops network connections this screen created. It deletes strNewUNC and every path in
        /// NetworkView.NewUNCList and NewUNCList, marks CONNECTED_UNC_PATH=false in
        /// ibcommon\vmware.ini and clears all the lists. The restore browse and network-link
        /// handlers call it before a new folder is chosen.
        /// </summary>
        public void CloseConnections()
        {
            try
            {
                // The work runs only when something was recorded: a current UNC or either list
                // non-empty. Otherwise the method is a no-op.
                if (!string.IsNullOrEmpty(strNewUNC) || Backup.Controls.NetworkView.NewUNCList.Count > 0 || NewUNCList.Count > 0)
                {
                    objUtil.Write_Trace("Trying to delete connection in VMwareControl.CloseConnections for server: " + strNewUNC);
                    string sLog = string.Empty;
                    objUtil.CheckNetUse_Delete(strNewUNC, ref sLog);
                    if (sLog != "")
                    {
                        objUtil.Write_Trace("Error while trying to delete connection in VMwareControl.CloseConnections for server: " + sLog);
                    }
                    if (Backup.Controls.NetworkView.NewUNCList.Contains(strNewUNC))
                    {
                        Backup.Controls.NetworkView.NewUNCList.Remove(strNewUNC);
                    }
                    if (NewUNCList.Contains(strNewUNC))
                    {
                        NewUNCList.Remove(strNewUNC);
                    }

                    // A missing vmware.ini is written from scratch, with a delimiter line and the
                    // flag already false. Otherwise the file text is read, any
                    // "CONNECTED_UNC_PATH=true" becomes false, and the text is written back.
                    if (!File.Exists(objUtil.APPDATA_PATH + "\\ibcommon\\vmware.ini"))
                    {
                        objUtil.File_WriteAppend(objUtil.APPDATA_PATH + "\\ibcommon", "vmware.ini", "DELIMITER=-#", true, true, 6, Encoding.Unicode);
                        objUtil.File_WriteAppend(objUtil.APPDATA_PATH + "\\ibcommon", "vmware.ini", "CONNECTED_UNC_PATH=false", true);
                    }
                    else
                    {
                        string strConUncpath = string.Empty;
                        objUtil.ReadFile(objUtil.APPDATA_PATH + "\\ibcommon\\vmware.ini", ref strConUncpath);
                        strConUncpath = strConUncpath.Replace("CONNECTED_UNC_PATH=true", "CONNECTED_UNC_PATH=false");
                        if (!File.Exists(objUtil.APPDATA_PATH + "\\ibcommon\\vmware.ini"))
                        {
                            objUtil.File_WriteAppend(objUtil.APPDATA_PATH + "\\ibcommon", "vmware.ini", "DELIMITER=-#", true, true, 6, Encoding.Unicode);
                        }

                        objUtil.File_WriteAppend(objUtil.APPDATA_PATH + "\\ibcommon", "vmware.ini", strConUncpath, true);
                    }

                    // Clearing the shared UNC map means linkLabelRestore_LinkClicked adds a fresh
                    // entry the next time a network folder is chosen.
                    Backup.Controls.NetworkView.allUNCPaths.Clear();
                    foreach (string uncpath in Backup.Controls.NetworkView.NewUNCList)
                    {
                        objUtil.Write_Trace("Trying to delete connection in VMwareControl.CloseConnections for server: " + uncpath);
                        objUtil.CheckNetUse_Delete(uncpath, ref sLog);
                        if (sLog != "")
                        {
                            objUtil.Write_Trace("Error while trying to delete connection in VMwareControl.CloseConnections. " + sLog);
                        }
                        else
                        {
                            objUtil.Write_Trace("Successfully deleted connection in VMwareControl.CloseConnections for server: " + uncpath);
                        }
                    }

                    foreach (string uncpath in NewUNCList)
                    {
                        objUtil.Write_Trace("Trying to delete connection in VMwareControl.CloseConnections for server: " + uncpath);
                        objUtil.CheckNetUse_Delete(uncpath, ref sLog);
                        if (sLog != "")
                        {
                            objUtil.Write_Trace("Error while trying to delete connection in VMwareControl.CloseConnections. " + sLog);
                        }
                        else
                        {
                            objUtil.Write_Trace("Successfully deleted connection in VMwareControl.CloseConnections for server: " + uncpath);
                        }
                    }

                    // Emptying both lists and strNewUNC makes the guard above false, so a second
                    // call does nothing until a new connection is recorded.
                    Backup.Controls.NetworkView.NewUNCList.Clear();
                    NewUNCList.Clear();
                    strNewUNC = string.Empty;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error occured in VMwareControl.CloseConnections: " + ex.ToString());
            }
        }

        #endregion

        #region Login Screen

        /// <summary>
        /// Shows either the backup or the restore panel and returns false when the user cancels or
        /// an error is logged. Because it creates objUtil, it must run before any handler that uses
        /// objUtil. In restore mode an existing vmwrst.txt marker skips the login dialog and reuses
        /// the stored login.
        /// </summary>
        public bool Launch(bool IsBackup,bool IsFromLocalBackup)
        {
            objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            try
            {
                // Only 64-bit Windows is accepted; on anything else a localized message is shown
                // and nothing is initialised.
                if (!IDComponent.Utility.Util.Is64BitOperatingSystem)
                {
                    UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_ALLOW_64_BIT"));
                    return false;
                }
                HideToolTipImage();
                // The restore browse handlers may have switched the separators to "#" and "--" for
                // older backups, so each launch returns them to the defaults used by the login
                // output.
                SeparatorHash = Convert.ToChar(0x06).ToString();
                SeparatorHypen = Convert.ToChar(0x09).ToString();

                VMwareLogin loginVMware = new VMwareLogin();
                loginVMware.ApplicationDetails = ApplicationDetails;
                loginVMware.IsBackup = IsBackup;
                loginVMware.StopServicePolling += new EventHandler<Util.StatusEventArgs>(LoginVMware_StopServicePolling);
                // An empty VMwareVersion is written to the user profile before the login dialog
                // runs.
                objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "VMwareVersion", string.Empty);

                DialogResult dlgResult = DialogResult.None;

                if (IsBackup)
                {
                    dlgResult = loginVMware.ShowDialog();
                }
                else
                {
                    // bgVMwRestore_DoWork creates vmwrst.txt when a restore starts and
                    // RunWorkerCompleted deletes it. While it exists the login dialog is skipped
                    // and treated as OK.
                    if (File.Exists(ApplicationDetails.AppDataPath + "IBCOMMON\\vmwrst.txt"))
                    {
                        dlgResult = DialogResult.OK;
                    }
                    else
                    {
                        dlgResult = loginVMware.ShowDialog();
                    }
                }
                if (dlgResult == DialogResult.OK)
                {
                    if (File.Exists(ApplicationDetails.AppDataPath + "IBCOMMON\\vmwrst.txt"))
                    {
                        // If any of the five login values is blank, for example after the
                        // application restarted mid-restore, all blank ones are reloaded from
                        // vmwrst.ini before being copied into the dialog object.
                        if ((string.IsNullOrEmpty(strVMVersion)) || (string.IsNullOrEmpty(strLiginIP)) || (string.IsNullOrEmpty(strLoginPort)) || (string.IsNullOrEmpty(strLoginUserName)) || (string.IsNullOrEmpty(strLoginPassword)))
                        {
                            CheckForEmptyValues();
                        }
                        loginVMware.IPAddress = strLiginIP;
                        loginVMware.Port = strLoginPort;
                        loginVMware.UserName = strLoginUserName;
                        loginVMware.Password = strLoginPassword;
                        loginVMware.HostType = vmHostType;
                        loginVMware.VMVersion = strVMVersion;
                        loginVMware.VirtualMachines = VirtualMachines;

                    }
                    else
                    {
                        // After a real login the dialog's values become the control's state, and
                        // VirtualMachines holds one string per VM in the separator format that the
                        // fill methods parse.
                        strLiginIP = loginVMware.IPAddress;
                        strLoginPort = loginVMware.Port;
                        strLoginUserName = loginVMware.UserName;
                        strLoginPassword = loginVMware.Password;
                        vmHostType = loginVMware.HostType;   
                        strVMVersion = loginVMware.VMVersion;
                        VirtualMachines = new List<string>();
                        VirtualMachines = loginVMware.VirtualMachines;

                    }

                    // Lays out the options strip left to right. The help icon sits 4 px after the
                    // online radio, the local radio 105 px after the icon, then the encryption
                    // combo and its help icon 4 px apart.
                    pictOnlineBkpHelp.Left = rbOnlineBkp.Right + 4;
                    rbLocalBkp.Left = pictOnlineBkpHelp.Right + 105;
                    cmbLocalEncrypt.Left = rbLocalBkp.Right + 4;
                    pictLocalBkpHelp.Left = cmbLocalEncrypt.Right + 4;

                    // Index 1 is "Encrypt local backup data". Setting it raises
                    // cmbLocalEncrypt_SelectedIndexChanged, which relabels and re-lays the path
                    // box.
                    cmbLocalEncrypt.SelectedIndex = 1;
                    pictVerifyNetworkBackup.Left = linkLabelEdit.Right + 4;

                    // An ESX login gives a two-level tree (host, VM) built from VMwDictEsx. A
                    // vCenter login gives a three-level tree (datacenter, host, VM).
                    if (vmHostType == Util.VMwareHostType.EsxServer)
                    {
                        objUtil.Write_Trace("VMware backup: Esx login - IP:" + strLiginIP + " Port:" + strLoginPort + " Esx Username:" + strLoginUserName);
                        UpdateDictionaryEsx(strLiginIP, VirtualMachines, Util.VMwareHostType.EsxServer);
                        FillVMBackupListTree();
                    }
                    else
                    {
                        objUtil.Write_Trace("VMware backup: vCenter login - IP:" + strLiginIP + " Port:" + strLoginPort +" vCenter Username:" + strLoginUserName);
                        FillVMBkpTreeListvCenter(VirtualMachines);
                    }
                    rbOnlineBkp.Checked = true;

                    string backupSet = string.Format("{0}({1})", Constants.VMWARE_BKPSET, strLiginIP);

                    // Re-ticks the VMs recorded in that backup set and fills the path box with its
                    // saved backup path.
                    SelectionRetain(backupSet);
                }
                else
                {
                    return false;
                }
                // Detaches the forwarding handler so the discarded login dialog no longer reaches
                // StopServicePolling.
                loginVMware.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(LoginVMware_StopServicePolling);
                if (IsBackup)
                {
                    string account = string.Empty;
                    // ACCTYPE and DATACENTER come from the per-user server INI. An IBWIN account
                    // or a "privatecloud" data center hides the backup-type strip, leaving
                    // rbOnlineBkp (checked just above) as the mode.
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref account);

					string dataCenter = string.Empty;
					objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref dataCenter);

					if (account == "IBWIN" || dataCenter.ToLowerInvariant() == "privatecloud")
                    {
                        pnlBackupOptions.Hide();
                        // Each control is placed relative to the one above it. With the strip
                        // hidden the tree starts 35 px under the title; otherwise the strip sits
                        // 12 px under the title and the tree 17 px under the strip.
                        treeListViewCtrl1.Top = lblVMwareBackup.Bottom + 35;
                        lblCBTMessage.Top = treeListViewCtrl1.Bottom + 20;
                        pictCBTHelp.Location = new Point(lblCBTMessage.Right + 5, lblCBTMessage.Top + 1);
                        lblLocalBkpPathVM.Top = lblCBTMessage.Bottom + 20;
                        txtTempPathBkp.Top = lblCBTMessage.Bottom + 17;
                        btnBkpBrowsePath.Top = lblCBTMessage.Bottom + 13;
                        btnScheduleNow.Top = btnBkpBrowsePath.Bottom + 19;
                    }
                    else
                    {

                        // Same vertical chain as the hidden-strip branch, except that it starts
                        // below the options strip.
                        pnlBackupOptions.Show();
                        pnlBackupOptions.Top = lblVMwareBackup.Bottom + 12;
                        treeListViewCtrl1.Top = pnlBackupOptions.Bottom + 17;
                        lblCBTMessage.Top = treeListViewCtrl1.Bottom + 20;
                        pictCBTHelp.Location = new Point(lblCBTMessage.Right + 5, lblCBTMessage.Top + 1);
                        lblLocalBkpPathVM.Top = lblCBTMessage.Bottom + 20;
                        txtTempPathBkp.Top = lblCBTMessage.Bottom + 17;
                        btnBkpBrowsePath.Top = lblCBTMessage.Bottom + 13;
                        btnScheduleNow.Top = btnBkpBrowsePath.Bottom + 19;
                    }
                    pnlVMwareRestore.Hide();
                    pnlVMwareBackup.Show();
                    pnlVMwareBackup.BringToFront();

                    // Listeners are told to hide version information while the backup panel is
                    // shown.
                    if (VersionInfoVisibleChanged != null)
                        VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
                else
                {
                    pnlVMwareBackup.Hide();
                    pnlVMwareRestore.Show();
                    pnlVMwareRestore.BringToFront();

                    // The path box fills the gap between label and browse button with 5 px each
                    // side. For example, a label ending at 198 and a button at 608 give Left 203
                    // and Width 400.
                    txtBackupDir.Left = lblSelVMwareDir.Right + 5;
                    txtBackupDir.Width = btnBrowseVMwareDir.Left - txtBackupDir.Left - 5;
                    linkLabelRestore.Left = txtBackupDir.Right - linkLabelRestore.Width + 3;
                    pictVerifyNetworkRestore.Left = linkLabelRestore.Right + 5;

                    lblRestoreProgVMware.Hide();
                    txtBackupDir.Text = string.Empty;
                    tvVMwareRestore.Nodes.Clear();
                    // When the control is relaunched while the worker is still running, the screen
                    // is rebuilt from strRestoreFolder and the checked items are restored.
                    // Nodes[0] is used, so the folder must still produce at least one root node.
                    if (IsRestoreInProgress)
                    {
                        txtBackupDir.Text = strRestoreFolder;
                        lblRestoreProgVMware.Show();
                        FillRestoreTreeVcenter();
                        // CheckRecursive with false re-ticks each VM whose disk path is in
                        // lstRestoreCheckedItems.
                        tvVMwareRestore.Nodes[0].Expand();
                        foreach (TreeNode dataCenterNode in tvVMwareRestore.Nodes)
                        {
                            CheckRecursive(dataCenterNode, false);
                        }
                        // The login dialog was never shown on this path; its close handler is
                        // still called, and any error is ignored.
                        try { loginVMware.pictLoginClose_Click(null, null); } catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in VMwareControls.Launch : " + ex.ToString());
                return false;
            }
            return true; ;
        }

        #endregion

        #region Fill List

        /// <summary>
        /// Sums a list of sizes separated by SeparatorHash into bytes and formats the total. Commas
        /// are stripped and the KB, MB or GB suffix gives the multiplier, so "1,024 KB" plus "2 MB"
        /// is 1048576 + 2097152 = 3145728 bytes. An entry without one of those suffixes adds 0.
        /// </summary>
        private string GetProperSize(string strSize)
        {
            string strVMSize = string.Empty;
            try
            {
                long sumInByte = 0;
                long actual = 0;
                sumInByte = 0;
                // Empty pieces are dropped by RemoveEmptyEntries, so an empty input sums to 0 and
                // is formatted as such.
                foreach (string sizeIndividual in strSize.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries))
                {
                    actual = 0;
                    strVMSize = sizeIndividual.Replace(",", string.Empty);
                    // Each suffix is removed before the numeric conversion. A non-numeric
                    // remainder throws; the exception is logged and the method returns whatever
                    // strVMSize held at that point.
                    if (strVMSize.EndsWith("KB"))
                    {
                        strVMSize = strVMSize.Replace("KB", string.Empty).Trim();
                        actual = Convert.ToInt64(strVMSize) * 1024;
                    }
                    else if (strVMSize.EndsWith("MB"))
                    {
                        strVMSize = strVMSize.Replace("MB", string.Empty).Trim();
                        actual = Convert.ToInt64(strVMSize) * 1024 * 1024;
                    }
                    else if (strVMSize.EndsWith("GB"))
                    {
                        strVMSize = strVMSize.Replace("GB", string.Empty).Trim();
                        actual = Convert.ToInt64(strVMSize) * 1024 * 1024 * 1024;
                    }
                    sumInByte = sumInByte + actual;
                }
                strVMSize = Util.FormatSizeWithCulture(sumInByte);
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }

            return strVMSize;
        }

        /// <summary>
        /// One VM row. It is filled from the login output for the backup tree and from checked tree
        /// nodes in SaveBackupSet, where each field becomes a vmN_ key.
        /// </summary>
        private struct VMDetails
        {
            public string strDataCentre;
            public string strIP;
            public string strVMName;
            public string strVMXPath;
            public string strVMSize;
        }

        /// <summary>
        /// RestoreLogList collects lines for the session log and vmwRestoreLog.txt; the success and
        /// failure lists feed the summary dialog shown at the end of DoWork.
        /// </summary>
        private List<string> RestoreLogList = new List<string>();
        private List<string> restoreVMSuccess = new List<string>();
        private List<string> restoreVMFailure = new List<string>();

        /// <summary>
        /// VMwDictDataCenter maps a datacenter to its remaining line text. VMwDictVCenter maps a
        /// host to its lines within the current datacenter. VMwDictEsx maps one host to its parsed
        /// VMs and is cleared on every UpdateDictionaryEsx call.
        /// </summary>
        private Dictionary<string, List<string>> VMwDict = new Dictionary<string, List<string>>();
        private Dictionary<string, List<string>> VMwDictDataCenter = new Dictionary<string, List<string>>();
        private Dictionary<string, List<string>> VMwDictVCenter = new Dictionary<string, List<string>>();
        private Dictionary<string, List<VMDetails>> VMwDictEsx = new Dictionary<string, List<VMDetails>>();

        /// <summary>
        /// Parses VM strings for one host into VMwDictEsx, replacing its whole contents. A fixed
        /// control character splits each string into a descriptor part and an optional size part,
        /// which goes through GetProperSize; the descriptor is split on SeparatorHash. A null list
        /// leaves the dictionary untouched.
        /// </summary>
        private void UpdateDictionaryEsx(string strIP, List<string> VirtualMachines, Util.VMwareHostType HostType)
        {
            try
            {
                if (VirtualMachines == null)      
                    return;
                VMwDictEsx.Clear();
                VMDetails strVMDetailsTemp;
                List<VMDetails> lstVMDetailsTemp = new List<VMDetails>();
                string strVMSize = string.Empty;
                foreach (string strValue in VirtualMachines)
                {
                    // With no size part, arrlen has a single element and strVMSize keeps the value
                    // from the previous entry, or stays empty for the first.
                    string[] arrlen = strValue.Trim().Split(new char[] { (char)0x08 }, StringSplitOptions.RemoveEmptyEntries);
                    if (arrlen.Length > 1)
                    {
                        strVMSize = GetProperSize(arrlen[1].Trim());
                    }
                    // ESX descriptors are name then vmx path. vCenter descriptors, already
                    // stripped of the datacenter by FillVMBkpTreeListvCenter, start with the host,
                    // and that first field is stored in strDataCentre.
                    string[] vmTemp = arrlen[0].Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);
                    if (HostType == Util.VMwareHostType.EsxServer)
                    {
                        strVMDetailsTemp.strDataCentre = string.Empty;
                        strVMDetailsTemp.strVMName = vmTemp[0];
                        strVMDetailsTemp.strVMXPath = vmTemp[1];
                    }
                    else
                    {
                        strVMDetailsTemp.strDataCentre = vmTemp[0];
                        strVMDetailsTemp.strVMName = vmTemp[1];
                        strVMDetailsTemp.strVMXPath = vmTemp[2];
                    }
                    // strIP is always left empty here; the tree's FullPath supplies the host when
                    // SaveBackupSet reads the selection.
                    strVMDetailsTemp.strVMSize = strVMSize;
                    strVMDetailsTemp.strIP = string.Empty;
                    lstVMDetailsTemp.Add(strVMDetailsTemp);
                    if (HostType == Util.VMwareHostType.EsxServer)
                        objUtil.Write_Trace("Esx output: " + strValue);
                }
                // The dictionary was cleared at the top, so this single Add cannot hit a duplicate
                // key, and afterwards the dictionary holds exactly this host.
                VMwDictEsx.Add(strIP, lstVMDetailsTemp);
            }
            catch (Exception ex) { UserControls.MessageBoxForm.Show(ex.Message.ToString()); objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Builds the ESX tree. There is one root per VMwDictEsx key, and UpdateDictionaryEsx
        /// leaves only one, with a child per VM. Every node's Tag is a two-element string array of
        /// vmx path and size, and SaveBackupSet reads that Tag back.
        /// </summary>
        private void FillVMBackupListTree()
        {
            try
            {
                objUtil.Write_Trace("Entered VMwareControl.FillVMBackupListTree.");
                // The old tree is cleared first, so a repeated Launch does not duplicate nodes.
                treeListViewCtrl1.TreeView.Nodes.Clear();
                foreach (KeyValuePair<string, List<VMDetails>> kv in VMwDictEsx)
                {
                    TreeNode tnParent = new TreeNode(kv.Key);
                    tnParent.Tag = new string[] { string.Empty, string.Empty };
                    treeListViewCtrl1.TreeView.Nodes.Add(tnParent);
                    foreach (var values in kv.Value)
                    {
                        TreeNode tnChild = new TreeNode(values.strVMName);
                        tnChild.Tag = new string[] { values.strVMXPath, values.strVMSize };
                        // Children always go under Nodes[0], which is correct only because the
                        // dictionary holds a single host.
                        treeListViewCtrl1.TreeView.Nodes[0].Nodes.Add(tnChild);
                    }
                }
            }
            catch (Exception ex) { UserControls.MessageBoxForm.Show(ex.Message.ToString()); objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
            objUtil.Write_Trace("Return from VMwareControl.FillVMBackupListTree.");
        }

        private void FillVMBkpTreeListvCenter(List<string> VirtualMachines)
        {
            try
            {
                 objUtil.Write_Trace("Entered VMwareControl.FillVMBkpTreeListvCenter.");
                 List<string> lsDataCenters = new List<string>(); 
                 List<string> lsTemp = new List<string>();  
                 string strDataCenter = string.Empty;
                 string strIP = string.Empty;
                 string strKeyValue = string.Empty;
                VMwDictDataCenter.Clear();
                treeListViewCtrl1.TreeView.Nodes.Clear();
                foreach (string strValue in VirtualMachines)
                {
                    // The first separator-delimited field is the datacenter key.
                    strDataCenter = strValue.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries)[0];
                    try
                    {
                        // lsTemp is cleared at the top of every pass and may still point at a list
                        // taken from the dictionary. Storing a fresh copy at the Add below is what
                        // keeps earlier entries from being wiped.
                        lsTemp.Clear();
                        if (VMwDictDataCenter.ContainsKey(strDataCenter))
                        {
                            lsTemp = VMwDictDataCenter[strDataCenter];
                            VMwDictDataCenter.Remove(strDataCenter);
                            lsDataCenters.Remove(strDataCenter);
                        }
                        // The rest of the line after the datacenter name and one separator
                        // character. Both separator forms used here are one character long.
                        strKeyValue = strValue.Substring(strDataCenter.Length + 1).Trim();
                        if (!string.IsNullOrEmpty(strKeyValue))
                            lsTemp.Add(strKeyValue);
                        // Re-adding the key moves the datacenter to the end of lsDataCenters,
                        // which supplies the root-node text below.
                        VMwDictDataCenter.Add(strDataCenter, new List<string>(lsTemp.ToArray()));
                        lsDataCenters.Add(strDataCenter);
                        objUtil.Write_Trace("vCenter output: " + strValue);
                    }
                    catch (Exception ex) { objUtil.Write_Trace("Error in VMwareControl.FillVMBkpTreeListvCenter 1: " + ex.Message.ToString()); }

                }
                // i and j count the datacenter and host nodes as they are added, so Nodes[i] and
                // Nodes[i].Nodes[j] always address the node just created.
                int i = 0, j = 0;
                foreach (KeyValuePair<string, List<string>> dataCenter in VMwDictDataCenter)
                {
                    TreeNode tnParent = new TreeNode(lsDataCenters[i]);
                    tnParent.Tag = new string[] { string.Empty, string.Empty };
                    treeListViewCtrl1.TreeView.Nodes.Add(tnParent);
                    // Host grouping restarts for each datacenter and uses the same copy-on-store
                    // pattern as the datacenter pass.
                    VMwDictVCenter.Clear();
                    foreach (string vm in dataCenter.Value)
                    {
                        // The first field of a datacenter-stripped line is the host address.
                        strIP = vm.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries)[0];
                        try
                        {
                            lsTemp.Clear();
                            if (VMwDictVCenter.ContainsKey(strIP))
                            {
                                lsTemp = VMwDictVCenter[strIP];
                                VMwDictVCenter.Remove(strIP);
                                lsDataCenters.Remove(strIP);
                            }
                            lsTemp.Add(vm);
                            VMwDictVCenter.Add(strIP, new List<string>(lsTemp.ToArray()));
                        }
                        catch (Exception ex) { objUtil.Write_Trace("Error in VMwareControl.FillVMBkpTreeListvCenter 2: " + ex.Message.ToString()); }
                    }
                    j = 0;
                    foreach (KeyValuePair<string, List<string>> host in VMwDictVCenter)
                    {
                        tnParent = new TreeNode(host.Key);
                        tnParent.Tag = new string[] { string.Empty, string.Empty };
                        treeListViewCtrl1.TreeView.Nodes[i].Nodes.Add(tnParent);
                        List<string> lsVirtualMachines = new List<string>();
                        lsVirtualMachines = host.Value;
                        // Parsing in vCenter mode replaces VMwDictEsx with just this host's VMs,
                        // which the loop below then adds under the current host node.
                        UpdateDictionaryEsx(host.Key, lsVirtualMachines, Util.VMwareHostType.vCenterServer);
                        try
                        {
                            foreach (KeyValuePair<string, List<VMDetails>> virtualMachines in VMwDictEsx)
                            {
                                foreach (VMDetails vms in virtualMachines.Value)
                                {
                                    tnParent = new TreeNode(vms.strVMName);
                                    tnParent.Tag = new string[] { vms.strVMXPath, vms.strVMSize };
                                    // Each VM node carries the same vmx-path and size Tag as in
                                    // the ESX tree.
                                    treeListViewCtrl1.TreeView.Nodes[i].Nodes[j].Nodes.Add(tnParent);
                                }

                            }
                        }
                        catch (Exception ex) { objUtil.Write_Trace("Error in VMwareControl.FillVMBkpTreeListvCenter 3: " + ex.Message.ToString()); }
                        j = j + 1;
                    }
                    i = i + 1;
                }
            }
            catch (Exception ex) { objUtil.Write_Trace("Error in VMwareControl.FillVMBkpTreeListvCenter: " + ex.Message.ToString()); }
            objUtil.Write_Trace("Returned from VMwareControl.FillVMBkpTreeListvCenter.");
        }
 
        /// <summary>
        /// Holds Constants.VMWARE_BKP_FOLDER, set in the constructor.
        /// </summary>
        private string IBIDVMWAREDATA;
        private void FillRestoreTreeEsx(string sDirPath = "", TreeNode vCenterode = null)
        {
            string src = txtBackupDir.Text.Trim();
            string strValue = string.Empty;
            string[] strArry = new string[] { string.Empty };
            List<string> lsESX = new List<string>();
            string strFolderFull = string.Empty;
            string strFolderNodeName = string.Empty;
            try
            {
                // A non-empty sDirPath means a call from FillRestoreTreeVcenter, and the tree is
                // then left intact.
                if (string.IsNullOrEmpty(sDirPath))
                {
                    tvVMwareRestore.Nodes.Clear();
                }
                else
                {
                    src = sDirPath;
                }
                // Only the immediate subfolders are examined; deeper levels are reached by the
                // caller passing a datacenter folder.
                string[] subdirectoryEntries = System.IO.Directory.GetDirectories(src, "*", SearchOption.TopDirectoryOnly);
                foreach (string subdirectory in subdirectoryEntries)
                {   
                    // A folder without backup.ini is not a VM backup and adds no host.
                    if (!string.IsNullOrEmpty(subdirectory.Trim()) && File.Exists(subdirectory + "\\backup.ini"))
                    {
                        strFolderFull = System.IO.Path.GetFileName(subdirectory).Trim();
                        if (!string.IsNullOrEmpty(strFolderFull))
                            strArry = strFolderFull.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (strArry.Length != 0)
                        {                            
                            if (!lsESX.Contains(strArry[0]))
                                lsESX.Add(strArry[0]);
                        }
                    }
                }
                // Host nodes are keyed "ipaddr", which tvVMwareRestore_DrawNode uses to hide their
                // check boxes.
                foreach (string esx in lsESX)
                {
                    TreeNode tn = null;
                    // vCenterode is the datacenter node when called from FillRestoreTreeVcenter; a
                    // null value puts hosts at the root.
                    if (vCenterode == null)
                    {
                        tn = tvVMwareRestore.Nodes.Add("ipaddr", esx);
                    }
                    else
                    {
                        tn = vCenterode.Nodes.Add("ipaddr", esx);
                    }

                    foreach (string subdirectory in subdirectoryEntries)
                    {
                        strFolderFull = System.IO.Path.GetFileName(subdirectory).Trim();
                        if (strFolderFull.StartsWith(esx))
                        {
                            strFolderNodeName = strFolderFull.Replace(esx,"").Trim();
                            strValue = string.Empty;
                            // Only VMs whose backup.ini section named after the VM has
                            // BackupStatus equal to "success" (case-insensitive) are listed, each
                            // as a checkable "backupvm" node with its disks below.
                            objUtil.ReadUserProfile(subdirectory, "backup.ini", strFolderNodeName, "BackupStatus", ref strValue);
                            if (!string.IsNullOrEmpty(strValue) && strValue.Trim().ToLowerInvariant() == "success".ToLowerInvariant())
                            {
                                var node = tn.Nodes.Add("backupvm", strFolderNodeName);
                                FillVmdks(strFolderNodeName, subdirectory, node);
                            }
                        }
                    }
                }
                lsESX.Clear();
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Adds a "vmdk" child for each disk of one VM backup, trying three sources in order. First
        /// come "#" lines in backup.ini whose disk file exists in the folder. Next, if none bound,
        /// every .vmdk file in the folder, prefixed with the vmx path's datastore part. Last, the
        /// vmdk list in viminfo.ini of the chosen backup folder.
        /// </summary>
        private void FillVmdks(string sVMName, string strDir, TreeNode subnode)
        {
            string strSection = string.Empty;
            try
            {
                bool bNewModelBound = false;
                string strTempValue = string.Empty;
                string strNode = string.Empty;
                // Reads the VM's backup.ini directly as lines rather than through the profile
                // reader, because the disk entries are comment-style lines.
                string[] strArray = File.ReadAllLines(strDir + "\\backup.ini");
                foreach (string strvalue in strArray)
                {
                    strNode = strvalue.Trim();
                    // Disk lines have the form "#datastore#path=value". Any "#" line with fewer
                    // than two "#" or no "=" stops the scan and forces the fallbacks, even if
                    // earlier lines already added nodes.
                    if(strNode.StartsWith("#"))
                    {
                        try
                        {
                            // Counting split pieces minus one gives the number of separators, e.g.
                            // "#ds1#web01/web01.vmdk=5" has two "#" and one "=".
                            if ((strNode.Split('#').Length - 1) < 2)
                            {
                                bNewModelBound = false;
                                break;
                            }
                            if ((strNode.Split('=').Length - 1)< 1)
                            {
                                bNewModelBound = false;
                                break;
                            }
                            // Trace for "#ds1#web01/web01.vmdk=5": it becomes "[ds1#web01/...",
                            // the first "#" turns into "]", and the text is cut at "=" to give
                            // "[ds1]web01/web01.vmdk". The local file name checked is
                            // "web01.vmdk", the text after the first "/".
                            strNode = "[" + strNode.Substring(1);
                            int index = strNode.IndexOf("#");
                            strNode = strNode.Remove(index, 1).Insert(index, "]");
                            strNode = strNode.Substring(0, strNode.IndexOf("="));
                            strTempValue = strNode.Substring(strNode.IndexOf('/') + 1);
                            if (File.Exists(strDir + "\\" + strTempValue))
                            {
                                subnode.Nodes.Add("vmdk", strNode);
                                bNewModelBound = true;
                            }
                         }catch { }
                    }
                }
                // Fallback 1 takes the vmx path from the VM's section, e.g. "[ds1]
                // web01/web01.vmx" gives prefix "[ds1] web01/". Each .vmdk file in the folder is
                // listed as prefix plus file name. A vmx path without "/" gives an empty prefix.
                if (!bNewModelBound)
                {
                    objUtil.Write_Trace("VMware Restore TreeLoad Fallback 1");
                    objUtil.ReadUserProfile(strDir, "backup.ini", sVMName, "vmxpath", ref strSection);
                    if (!string.IsNullOrEmpty(strSection))
                    {
                        // IndexOf returning -1 plus 1 is 0, so a path without "/" yields an empty
                        // prefix instead of throwing.
                        string stringPart = strSection.Substring(0, strSection.IndexOf('/') + 1);
                        string[] array1 = System.IO.Directory.GetFiles(strDir, "*.vmdk", SearchOption.TopDirectoryOnly);
                        foreach (string vmdk2 in array1)
                        {
                            string origVmdk = System.IO.Path.GetFileName(vmdk2).Trim();
                            origVmdk = stringPart + origVmdk;
                            subnode.Nodes.Add("vmdk", origVmdk);
                        }
                    }
                    else
                    {
                        // Fallback 2 looks up the disk list in viminfo.ini of the selected backup
                        // folder, under a section derived from the node path.
                        objUtil.Write_Trace("VMware Restore TreeLoad Fallback 2");
                        string origFileDir = txtBackupDir.Text.Trim();
                        // Two levels (host, VM) give the section "host" + SeparatorHash + "vm".
                        // Three levels (datacenter, host, VM) give "datacenter" + tab + "host" +
                        // SeparatorHash + "vm". Any other depth leaves the section empty.
                        string[] splitVMI = subnode.FullPath.Trim().Split(new char[] { (char)0x5C });
                        string strTempVMI = string.Empty;
                        if (splitVMI.Length == 2)
                        {
                            strTempVMI = splitVMI[0] + SeparatorHash + splitVMI[1];
                        }
                        else if (splitVMI.Length == 3)
                        {
                            strTempVMI = splitVMI[0] + "\t" + splitVMI[1] + SeparatorHash + splitVMI[2];
                        }
                        strSection = string.Empty;
                        // The "vmdk" value lists disk names separated by SeparatorHash, and each
                        // becomes a node.
                        objUtil.ReadUserProfile(origFileDir, "viminfo.ini", strTempVMI, "vmdk", ref strSection);
                        if (!string.IsNullOrEmpty(strSection))
                        {
                            foreach (string vmdk1 in strSection.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries))
                            {

                                subnode.Nodes.Add("vmdk", vmdk1);
                            }
                        }
                    }

                }

            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Rebuilds the restore tree from txtBackupDir. Subfolders without backup.ini are treated
        /// as datacenter folders and get a "datacentre" root with their hosts and VMs below.
        /// Afterwards FillRestoreTreeEsx(src) appends host-level backups found directly in the
        /// folder as further roots.
        /// </summary>
        private void FillRestoreTreeVcenter()
        {
            string src = txtBackupDir.Text.Trim();
            string[] strArry = new string[] { string.Empty };
            List<string> lsEsxDCs = new List<string>();
            List<string> lsvCenterDCs = new List<string>();
            string strFolderFull = string.Empty;
            try
            {
                tvVMwareRestore.Nodes.Clear();
                // Only the top level of the chosen folder is listed; datacenter contents are
                // scanned by FillRestoreTreeEsx with the datacenter path.
                string[] subdirectoryEntries = System.IO.Directory.GetDirectories(src, "*", SearchOption.TopDirectoryOnly);
                foreach (string subdirectory in subdirectoryEntries)
                {
                    if (!string.IsNullOrEmpty(subdirectory.Trim()))
                    {
                        // Subfolders holding backup.ini are direct host-level VM backups; their
                        // host names are collected here.
                        if (File.Exists(subdirectory + "\\backup.ini"))
                        {
                            strFolderFull = System.IO.Path.GetFileName(subdirectory).Trim();
                            if (!string.IsNullOrEmpty(strFolderFull))
                                strArry = strFolderFull.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (strArry.Length != 0)
                            {
                                if (!lsEsxDCs.Contains(strArry[0]))
                                    lsEsxDCs.Add(strArry[0]);
                            }
                        }
                        else
                        {
                            // A subfolder without backup.ini is added under its own full name as a
                            // datacenter.
                            strFolderFull = System.IO.Path.GetFileName(subdirectory).Trim();
                            if ((strArry.Length != 0) && (!lsvCenterDCs.Contains(strArry[0])))
                                lsvCenterDCs.Add(strFolderFull);
                        }
                    }
                }
                // Datacenter roots are created before the host-level roots added at the end, so
                // they appear first in the tree.
                foreach (string DC in lsvCenterDCs)
                {
                    TreeNode tn = tvVMwareRestore.Nodes.Add("datacentre", DC);
                    foreach (string subdirectory in subdirectoryEntries)
                    {
                        strFolderFull = System.IO.Path.GetFileName(subdirectory).Trim();
                        if (strFolderFull.StartsWith(DC))
                        {
                            // Every subfolder whose name starts with the datacenter name is
                            // scanned for "<host> <vm>" backups under that datacenter node.
                            FillRestoreTreeEsx(subdirectory, tn);
                        }
                    }
                }
                // Passing src explicitly keeps the datacenter nodes already added, because
                // FillRestoreTreeEsx clears the tree only when called without a path.
                FillRestoreTreeEsx(src);
                lsEsxDCs.Clear();
                lsvCenterDCs.Clear();

            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Lets the user pick the local or network backup destination and writes it to
        /// txtTempPathBkp. Cancelling returns without changing the box. A path chosen through the
        /// verify-access option is taken as is, and other paths must not be FAT32 and must be
        /// writable.
        /// </summary>
        private void btnBrowsePath_Click(object sender, EventArgs e)
        {
            UserControls.LocalFolderBrowseDialog localbrowsefolder = new UserControls.LocalFolderBrowseDialog();
            try
            {
                HideToolTipImage();
                string strTempPath = string.Empty;
                bool bValidPath = false;
                // The loop is meant to repeat while bValidPath is false, i.e. after a FAT32 or
                // permission rejection or an empty selection.
                do
                {
                    localbrowsefolder.isFileBrowse = false;
                    localbrowsefolder.IncludeNetworkDrive = true;
                    localbrowsefolder.ShowNetworkComputers = true;
                    localbrowsefolder.bIsBackup = true;
                    localbrowsefolder.Caption = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");
                    // Cancel returns straight away; the finally block still disposes the dialog.
                    if (localbrowsefolder.ShowDialog() == DialogResult.OK)
                    {
                        strTempPath = localbrowsefolder.SelectedFolder;
                        // Choosing the virtual "Network" root itself counts as no selection.
                        if (strTempPath == (System.Windows.Forms.Application.StartupPath + "\\Network"))
                        {
                            strTempPath = string.Empty;
                        }
                        // The verify-access route copies the dialog's displayed path and
                        // credentials into the shared static fields and returns without the FAT32
                        // and write checks.
                        if (localbrowsefolder.FromVerifyAccessNetwork)
                        {
                            txtTempPathBkp.Text = localbrowsefolder.txtDiskImgFilePathText;
                            sUserEnteredUNC = localbrowsefolder.sUserEnteredUNCVerifyAccess;
                            strUsername1 = localbrowsefolder.strUsernameVerifyAccess;
                            strPassword = localbrowsefolder.strPasswordVerifyAccess;
                            strNewUNC = UserControls.SystemBrowseDialog.strNewUNC;
                            return;
                        }
                        else
                        {
                            // Paths under the virtual StartupPath\Network node are turned into UNC
                            // form, e.g. StartupPath\Network\srv\share gives "\\srv\share\". The
                            // browse dialog's static credentials are kept for later network use.
                            if (strTempPath.StartsWith(System.Windows.Forms.Application.StartupPath + "\\Network\\"))
                            {
                                strUsername1 = UserControls.SystemBrowseDialog.usrNme;
                                strPassword = UserControls.SystemBrowseDialog.paswrd;
                                serverName = UserControls.SystemBrowseDialog.serverName;
                                sUserEnteredUNC = UserControls.SystemBrowseDialog.sUserEnteredUNC;
                                strNewUNC = UserControls.SystemBrowseDialog.strNewUNC;
                                strTempPath = strTempPath.Replace(System.Windows.Forms.Application.StartupPath + "\\Network\\", string.Empty);
                                strTempPath = strTempPath.Trim(new char[] { '\\' });
                                strTempPath = "\\\\" + strTempPath + "\\";
                            }
                            if (!string.IsNullOrEmpty(strTempPath))
                            {
                                // FAT32 destinations are refused with a message naming the first
                                // character of the path.
                                if (objUtil.GetDriveFormat(strTempPath).ToLowerInvariant() == "fat32")
                                {
                                    UserControls.MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_BKP_DEST_DRIVE_FAT32"), strTempPath[0].ToString()), ELMERAIDRIVE);
                                    bValidPath = false;
                                }
                                else
                                {
                                    // Write access is tested on the chosen folder; on failure a
                                    // permission message is shown and bValidPath stays false.
                                    bValidPath = objUtil.ChkforWriteAccess_Folder(strTempPath);
                                    if (!bValidPath)
                                    {
                                        UserControls.MessageBoxForm.Show(Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), strTempPath), string.Empty, UserControls.MessageBoxFormButtons.OK);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                    localbrowsefolder.Close();
                    localbrowsefolder.Dispose();
                    localbrowsefolder = null;
                } while (!bValidPath);
                txtTempPathBkp.Text = strTempPath;
                return;

            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
            finally
            {
                if (localbrowsefolder != null)
                {
                    localbrowsefolder.Close();
                    localbrowsefolder.Dispose();
                    localbrowsefolder = null;
                }
            }
        }

        /// <summary>
        /// Picks the restore folder and rebuilds the tree from it. The loop ends only when the
        /// path's last component equals IBIDVMWAREDATA: "D:\Backups\" plus that name is accepted,
        /// while a folder below it is rejected with a message. Earlier network connections are
        /// dropped first.
        /// </summary>
        private void btnBrowseVMWareDir_Click(object sender, EventArgs e)
        {
            UserControls.LocalFolderBrowseDialog localbrowsefolder = null;
            try
            {
                // CloseConnections runs before browsing, so a connection made for a previous
                // restore folder does not remain.
                CloseConnections();

                string dirPath = string.Empty;
                // A new dialog is created on every pass because a rejected one is disposed inside
                // the loop.
                do
                {
                    localbrowsefolder = new UserControls.LocalFolderBrowseDialog();
                    localbrowsefolder.IncludeNetworkDrive = true;
                    localbrowsefolder.ShowNetworkComputers = true;
                    localbrowsefolder.isFileBrowse = false;

                    localbrowsefolder.Caption = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_SEL_BKP_DIR"), IBIDVMWAREDATA);
                    localbrowsefolder.lblCaptionLocation();
                    if (localbrowsefolder.ShowDialog() == DialogResult.OK)
                    {
                        dirPath = localbrowsefolder.SelectedFolder;
                        // Network selections come either from the verify-access option, which
                        // supplies a ready path and credentials, or from the virtual Network node,
                        // which is converted to "\\server\share". Both store credentials in the
                        // shared static fields.
                        if (dirPath.StartsWith(System.Windows.Forms.Application.StartupPath + "\\Network\\") || dirPath.StartsWith(System.Windows.Forms.Application.StartupPath + "\\Network"))
                        {
                            dirPath = dirPath.TrimEnd(new char[] { '\\' }) + "\\";
                            if (localbrowsefolder.FromVerifyAccessNetwork)
                            {
                                strUsername1 = localbrowsefolder.strUsernameVerifyAccess;
                                strPassword = localbrowsefolder.strPasswordVerifyAccess;
                                serverName = localbrowsefolder.serverNameVerifyAccess;
                                sUserEnteredUNC = localbrowsefolder.sUserEnteredUNCVerifyAccess;
                                strNewUNC = localbrowsefolder.strNewUNCVerifyAccess;
                                dirPath = localbrowsefolder.txtDiskImgFilePathText;
                            }
                            else
                            {
                                strUsername1 = UserControls.SystemBrowseDialog.usrNme;
                                strPassword = UserControls.SystemBrowseDialog.paswrd;
                                serverName = UserControls.SystemBrowseDialog.serverName;
                                sUserEnteredUNC = UserControls.SystemBrowseDialog.sUserEnteredUNC;
                                strNewUNC = UserControls.SystemBrowseDialog.strNewUNC;
                                dirPath = dirPath.Replace(System.Windows.Forms.Application.StartupPath + "\\Network\\", string.Empty);
                                dirPath = dirPath.Trim(new char[] { '\\' });
                                dirPath = "\\\\" + dirPath;
                            }
                        }
                        // A path not ending with the required folder name shows the instruction
                        // again and disposes the dialog, so the next pass creates a fresh one.
                        if (!dirPath.Trim().EndsWith(IBIDVMWAREDATA))
                        {
                            UserControls.MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_SEL_BKP_DIR"), IBIDVMWAREDATA));
                            localbrowsefolder.Close();
                            localbrowsefolder.Dispose();
                            localbrowsefolder = null;
                        }
                    }
                    else
                    {
                        localbrowsefolder.Close();
                        localbrowsefolder.Dispose();
                        localbrowsefolder = null;
                        return;
                    }
                } while (dirPath.Substring(dirPath.LastIndexOf("\\") + 1) != (IBIDVMWAREDATA));
                localbrowsefolder.Close();
                localbrowsefolder.Dispose();
                localbrowsefolder = null;

                txtBackupDir.Text = dirPath;
                string strNewpower = string.Empty;
                // viminfo.ini section New_power, key Backup, chooses the separators. "yes" keeps
                // the default characters; any other value, or a missing key, selects "#" and "--".
                // FillVmdks and GetProperSize then split with the chosen form.
                objUtil.ReadUserProfile(txtBackupDir.Text.Trim(), "viminfo.ini", "New_power", "Backup", ref strNewpower);
                if (!string.IsNullOrEmpty(strNewpower))
                {
                    if (strNewpower.Trim().ToLower() == "yes")
                    {
                        SeparatorHash = Convert.ToChar(0x06).ToString();
                        SeparatorHypen = Convert.ToChar(0x09).ToString();
                    }
                    else
                    {
                        SeparatorHash = "#";
                        SeparatorHypen = "--";
                    }
                }
                else
                {
                    SeparatorHash = "#";
                    SeparatorHypen = "--";
                }

                FillRestoreTreeVcenter();
                return;
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
            finally
            {
                if (localbrowsefolder != null)
                {
                    localbrowsefolder.Close();
                    localbrowsefolder.Dispose();
                    localbrowsefolder = null;
                }
            }
        }
        /// <summary>
        /// Validates the destination, collects the checked VMs and writes the backup set. On
        /// success it writes the backup-set XML entry and "&lt;set file&gt;_bkpdata.txt" in
        /// IBCOMMON\&lt;user&gt; and returns true. Every validation or write failure shows a
        /// message and returns false.
        /// </summary>
        bool SaveBackupSet()
        {
            try
            {
                string sLine;
                string strSelectedVMwareLoginType = string.Empty;
                string strVMDetails = string.Empty;
                List<VMDetails> lsVMLists = new List<VMDetails>();
                VMDetails strVMDetails1;
                // An empty destination is refused before any drive checks.
                if (string.IsNullOrEmpty(txtTempPathBkp.Text.Trim()))
                {
                    UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_VMW_SEL_TMP_PATH"));
                    return false;
                }
                else
                {
                    // UNC destinations must exist as directories; drive-letter destinations must
                    // be ready, and the message quotes the first three characters, e.g. "E:\".
                    if (txtTempPathBkp.Text.Trim().StartsWith(@"\\"))
                    {
                        if (!Directory.Exists(txtTempPathBkp.Text))
                        {
                            UserControls.MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), txtTempPathBkp.Text.ToString()),ELMERAIDRIVE);
                            return false;
                        }
                    }
                    else
                    {
                        if (!Util.IsDriveReady(txtTempPathBkp.Text))
                        {
                            UserControls.MessageBoxForm.Show(
                                string.Format(
                                    UserControls.Utility.LocalizationUtility.GetLocalizedMessage(
                                        "DISKIMG_SEL_DRIVE_NOT_READY"),
                                    txtTempPathBkp.Text.ToString().Substring(0, 3)), ELMERAIDRIVE);
                            return false;
                        }

                    }
                }
                // The first character is treated as a drive letter for DriveInfo.
                string dest = txtTempPathBkp.Text.Trim();
                string strFirstChar = dest[0].ToString();
                string strTemp = strFirstChar;
                string strRemain = dest.Substring(0, 2);
                if (txtTempPathBkp.Text.Trim().StartsWith(@"\\"))
                {
                    dest = dest+ System.IO.Path.DirectorySeparatorChar.ToString();
                }
                else
                {
                    // A mapped network letter is resolved to its UNC path, and the
                    // DiskImageMapDetails dialog must return OK before saving continues. An empty
                    // UNC lookup aborts with a message.
                    DriveInfo objDrive = new DriveInfo(strTemp);
                    if (objDrive.DriveType == DriveType.Network)
                    {
                        string UNCPath = objUtil.LetterToUNCPath(strTemp);
                        if (string.IsNullOrEmpty(UNCPath.Trim()))
                        {
                            UserControls.MessageBoxForm.Show("Unable to get the UNC path for destination drive: " + strTemp);
                            return false;
                        }
                        dest = UNCPath + System.IO.Path.DirectorySeparatorChar.ToString();
                        UserControls.DiskImageMapDetails mapDriveDetails = new UserControls.DiskImageMapDetails(strTemp, UNCPath);
                        mapDriveDetails.StopServicePolling += new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                        DialogResult dlgResult = mapDriveDetails.ShowDialog();
                        mapDriveDetails.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                        if (dlgResult != DialogResult.OK)
                        {
                            return false;
                        }
                    }
                }
                // ESX trees have VMs at the second level under Nodes[0], with FullPath "host\vm".
                // vCenter trees have them at the third level under every root, with FullPath
                // "dc\host\vm". The Tag supplies the vmx path and size.
                if (vmHostType == Util.VMwareHostType.EsxServer)
                {
                    try
                    {
                        strSelectedVMwareLoginType = "esx";
                        // Only the first root is read, matching FillVMBackupListTree, which builds
                        // a single host root.
                        foreach (TreeNode node in treeListViewCtrl1.TreeView.Nodes[0].Nodes)
                        {
                            if (node.Checked)
                            {
                                try
                                {
                                    // For ESX, result[0] is the host and result[1] the VM name;
                                    // the datacenter stays empty.
                                    string[] result = node.FullPath.Trim().Split('\\');
                                    strVMDetails1.strDataCentre = string.Empty;
                                    strVMDetails1.strIP = result[0];
                                    strVMDetails1.strVMName = result[1];
                                    Array stringValues = (Array)node.Tag;
                                    strVMDetails1.strVMXPath = (string)stringValues.GetValue(0);
                                    strVMDetails1.strVMSize = (string)stringValues.GetValue(1);
                                    lsVMLists.Add(strVMDetails1);
                                    Application.DoEvents();
                                }
                                catch { }
                            }
                        }
                     }
                    catch { }
                }
                else if (vmHostType == Util.VMwareHostType.vCenterServer)
                {
                    try
                    {
                        strSelectedVMwareLoginType = "vcenter";
                        // Every datacenter root and host child is visited; only checked
                        // third-level VM nodes are collected.
                        for (int i = 0; i < treeListViewCtrl1.TreeView.Nodes.Count; i++)
                        {
                            foreach (TreeNode nodeL1c in treeListViewCtrl1.TreeView.Nodes[i].Nodes)
                            {
                                foreach (TreeNode node in nodeL1c.Nodes)
                                {
                                    if (node.Checked)
                                    {
                                        try
                                        {
                                            string[] result = node.FullPath.Trim().Split('\\');
                                            strVMDetails1.strDataCentre = result[0];
                                            strVMDetails1.strIP = result[1];
                                            strVMDetails1.strVMName = result[2];
                                            Array stringValues = (Array)node.Tag;
                                            strVMDetails1.strVMXPath = (string)stringValues.GetValue(0);
                                            strVMDetails1.strVMSize = (string)stringValues.GetValue(1);
                                            lsVMLists.Add(strVMDetails1);
                                            Application.DoEvents();
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                    }
                    catch(Exception ex) { UserControls.MessageBoxForm.Show(ex.Message.ToString()); }
                }

                // Saving requires at least one checked VM.
                if (lsVMLists.Count <= 0)
                {
                    UserControls.MessageBoxForm.Show("Select the virtual machines for backup operation.");
                    return false;
                }
                // Lines are written in order: vmcount, then five keys per VM numbered from 1.
                List<string> lsVMDetails = new List<string>();
                int i1 = 0;
                lsVMDetails.Add("vmcount=" + lsVMLists.Count.ToString());
                foreach (VMDetails vm in lsVMLists)
                {
                    i1++;
                    // The format argument already contains the rest of the key, so
                    // string.Format("vm{0}", "1_name=web01") gives "vm1_name=web01".
                    strVMDetails = string.Format("vm{0}", i1.ToString() + "_datacentre=" + vm.strDataCentre);
                    lsVMDetails.Add(strVMDetails);
                    strVMDetails = string.Format("vm{0}", i1.ToString() + "_ip=" + vm.strIP);
                    lsVMDetails.Add(strVMDetails);
                    strVMDetails = string.Format("vm{0}", i1.ToString() + "_name=" + vm.strVMName);
                    lsVMDetails.Add(strVMDetails);
                    strVMDetails = string.Format("vm{0}", i1.ToString() + "_vmxpath=" + vm.strVMXPath);
                    lsVMDetails.Add(strVMDetails);
                    strVMDetails = string.Format("vm{0}", i1.ToString() + "_size=" + vm.strVMSize);
                    lsVMDetails.Add(strVMDetails);
                }

                // Same name as in Launch and btnScheduleNow_Click. Local-only sets get "[Local]"
                // appended, so online and local sets for one host are stored separately.
                string strBackupset = string.Format("{0}({1})", Constants.VMWARE_BKPSET, strLiginIP);
                // Choosing local encryption (index 1) needs a Yes to the confirmation; No cancels
                // the save. The chosen index is stored as VMwareLocalEnc.
                if (rbLocalBkp.Checked)
                {
                    if (cmbLocalEncrypt.SelectedIndex == 1)
                    {
                        if (UserControls.MessageBoxForm.Show("Would you like to encrypt the local backup data?",
                            UserControls.MessageBoxFormButtons.YesNo) == DialogResult.No)
                        {
                            return false;
                        }
                    }
                    strBackupset += "[Local]";
                    objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "VMwareLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                }
                // The key=value text file is written only after the backup-set XML entry succeeds;
                // the password is written through Util.EncryptPwd and quoted.
                if (objUtil.WriteBackupSetXML(strBackupset, ApplicationDetails.UserName, BackupSetType.VMware))
                {
                    sLine = string.Format("Server={0}", strLiginIP);
                    sLine = string.Format("{0}\r\n{1}", sLine, "Port=" + strLoginPort);
                    sLine = string.Format("{0}\r\n{1}", sLine, "Username=" + strLoginUserName);
                    sLine = string.Format("{0}\r\n{1}", sLine, "Password=\"" + Util.EncryptPwd(strLoginPassword) + "\"");
                    sLine = string.Format("{0}\r\n{1}", sLine, "BackupPath=" + txtTempPathBkp.Text.Trim());
                    sLine = string.Format("{0}\r\n{1}", sLine, "LoginType=" + strSelectedVMwareLoginType.Trim());
                    sLine = string.Format("{0}\r\n{1}", sLine, string.Join(Environment.NewLine, lsVMDetails.ToArray()));
                    sLine = string.Format("{0}\r\n{1}", sLine, "VMVersion=" + strVMVersion.Trim());


                    // The data file is named from the backup-set file name returned for this set
                    // and user.
                    string username = objUtil.GetBackupsetFilename(strBackupset, ApplicationDetails.UserName, false);                    
                                        

                    // Unicode text under AppData\IBCOMMON\<user>\; a failed write reports the
                    // set-creation error message.
                    string filePath = string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, "IBCOMMON", ApplicationDetails.UserName);
                    if (objUtil.WriteFile(filePath, (username + "_bkpdata.txt"), sLine, System.Text.Encoding.Unicode))
                    {
                        return true;
                    }
                    else
                    {
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SQL_ERR_BKSET"));
                        return false;
                    }
                }
                else
                {
                    UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SQL_ERR_BKSETXML"));
                    return false;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in VMware SaveBackupSet. Reason : " + ex.ToString());
                return false;
            }
        }
        #endregion

        #region LocalBackup
        /// <summary>
        /// Raised with false when the backup panel is shown, so the host can hide its version
        /// information.
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;

        /// <summary>
        /// Forwards the login dialog's polling request with this control as the sender.
        /// </summary>
        private void LoginVMware_StopServicePolling(object sender, Util.StatusEventArgs e)
        {
            if (StopServicePolling != null)
            {
                StopServicePolling(this, e);
            }
        }

        /// <summary>
        /// Hides the CBT tooltip, then raises LaunchSchedulerScreen only when SaveBackupSet
        /// returned true.
        /// </summary>
        private void btnScheduleNow_Click(object sender, EventArgs e)
        {
            try
            {
                HideToolTipImage();
                if (SaveBackupSet())
                {
                    // Recomputes the name SaveBackupSet used, adding "[Local]" when the local
                    // radio is checked so the scheduler opens the matching set.
                    string backupSet = string.Format("{0}({1})", Constants.VMWARE_BKPSET, strLiginIP);
                    if (LaunchSchedulerScreen != null)
                    {
                        LaunchSchedulerScreen(new ScheduleEventArgs()
                        {
                            BackupSet = rbLocalBkp.Checked ? backupSet + "[Local]" : backupSet,
                            IsLocalBackup = rbLocalBkp.Checked
                        });
                    }
                }
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Forwards the drive-mapping dialog's polling request with this control as the sender.
        /// </summary>
        private void MapDriveDetails_StopServicePolling(object sender, Util.StatusEventArgs e)
        {
            if (StopServicePolling != null)
            {
                StopServicePolling(this, e);
            }
        }
        #endregion

        #region Common LocalBackup

        protected string GetCheckedNodes(TreeNodeCollection tnc, bool isParentChecked, bool isParent = true)
        {
            StringBuilder selectedDirs = new StringBuilder();
            try
            {
                foreach (TreeNode node in tnc)
                {
                    // At the top level (isParent true) only checked nodes count; one level down,
                    // an unchecked node is included when its parent is checked.
                    if (node.Checked || (!isParent && isParentChecked))
                    {
                        if (node.Checked)
                        {
                            node.Expand();
                            node.EnsureVisible();
                        }
                        string iChk = node.Name + "=" + node.FullPath.ToString();
                        if (iChk.Length > 0)
                            selectedDirs.AppendLine(iChk);
                    }
                    string ret = String.Empty;
                    // The recursion passes the current node's own check state, so inclusion
                    // through a checked parent reaches only one level down.
                    ret = GetCheckedNodes(node.Nodes, node.Checked, false);
                    if (ret.Length > 0)
                        selectedDirs.AppendLine(ret);
                }
                return selectedDirs.ToString();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                return string.Empty;
            }
        }
        #endregion

        #region Restore

        /// <summary>
        /// Starts the disk tool hidden and blocks until it exits, checking every 1.5 seconds. For
        /// 6.5 and later versions it also tries to read one output line per check into "bin
        /// 6.5\vmwrestoretrace6.5.txt". Errors in those reads are ignored, and a start failure is
        /// logged.
        /// </summary>
        private void ShellExeVMRestore(string executablepath, string cmdlineargs,string srtVMVersion)
        {
            try
            {
                string line = string.Empty;
                StreamReader streamReader = null;
                // start the process
                Process diskimageprocess = Process.Start(new ProcessStartInfo(executablepath, cmdlineargs)
                {
                    UseShellExecute = false,
                    ErrorDialog = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = false,
                    Verb = "runas",
                    WindowStyle = ProcessWindowStyle.Hidden
                });

                try
                {
                    // The output reader is used only for the 6.5, 6.7, 7.0 and 8.0 tool.
                    if (srtVMVersion.StartsWith("6.5") || srtVMVersion.StartsWith("6.7") || srtVMVersion.StartsWith("7.0") || srtVMVersion.StartsWith("8.0"))
                        streamReader = diskimageprocess.StandardOutput;
                }
                catch { }

                // The loop checks HasExited only after sleeping, so every run waits at least 1.5
                // seconds.
                do
                {
                    Thread.Sleep(1500);
                    try
                    {
                        if (srtVMVersion.StartsWith("6.5") || srtVMVersion.StartsWith("6.7") || srtVMVersion.StartsWith("7.0") || srtVMVersion.StartsWith("8.0"))
                        {
                            line = streamReader.ReadLine();
                            objUtil.File_WriteAppend(Application.StartupPath + "\\bin 6.5\\", "vmwrestoretrace6.5.txt", line, true, true);
                        }
                    }
                    catch { }

                } while (!diskimageprocess.HasExited);
                try
                {
                    if (srtVMVersion.StartsWith("6.5") || srtVMVersion.StartsWith("6.7") || srtVMVersion.StartsWith("7.0") || srtVMVersion.StartsWith("8.0"))
                        streamReader.Close();
                }
                catch { }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in VMwareControl.ShellExeVMRestore: " + ex.ToString());
            }
        }
      
        private List<string> GetVmNameDetails(List<string> VmdkListItems, string sVmName, string sType)
        {
            List<string> lsvmNames = new List<string>();
            foreach (string strVmdkListItem in VmdkListItems)
            {
                string strFullPath = string.Empty;
                string strVmNameTemp = string.Empty;
                string strVmdkTemp = string.Empty;
                string strCompletePath = string.Empty;
                string[] vmpair = strVmdkListItem.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                // The key keeps the parts in path order: for four parts it is datacenter\host\VM,
                // for three it is host\VM. Other lengths leave it empty.
                if (vmpair.Length == 4)
                {
                    string ip = vmpair[0].ToString().Replace("vmdk=", string.Empty);
                    strFullPath = ip + "\\" +  vmpair[1].ToString().Trim();// Folder
                    strVmdkTemp = vmpair[3].ToString().Trim();// Vmdk
                    strFullPath = strFullPath + "\\" + vmpair[2].ToString().Trim();//VmName
                    strCompletePath = strVmdkListItem;
                }
                else if (vmpair.Length == 3)
                {
                    strFullPath = vmpair[0].ToString().Replace("vmdk=", string.Empty);
                    strFullPath = strFullPath + "\\" + vmpair[1].ToString().Trim();// Folder
                    strVmdkTemp = vmpair[2];// Vmdk
                    strCompletePath = strVmdkListItem;
                }
                // Unknown sType values add nothing, so an empty list is returned.
                switch (sType)
                {
                    case "vmnames":
                        if (!lsvmNames.Contains(strFullPath))
                        {
                            lsvmNames.Add(strFullPath);
                        }
                        break;
                    case "vmdk":
                        if (sVmName.Trim().ToLower() == strFullPath.Trim().ToLower())
                        {
                            if (!lsvmNames.Contains(strVmdkTemp))
                            {
                                lsvmNames.Add(strVmdkTemp);
                            }
                        }
                        break;
                    case "fullpath":
                        if (sVmName.Trim().ToLower() == strFullPath.Trim().ToLower())
                        {
                            if (!lsvmNames.Contains(strCompletePath))
                            {
                                lsvmNames.Add(strCompletePath);
                            }
                        }
                        break;
                }
            }
            return lsvmNames;
        }
        public string ReplaceLastOccurrence(string Source, string Find, string Replace)
        {
            try
            {
                int place = Source.LastIndexOf(Find);

                if (place == -1)
                    return Source;

                return Source.Remove(place, Find.Length).Insert(place, Replace);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                return Source;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, including early returns. It re-enables the
        /// restore controls, clears IsRestoreInProgress and deletes vmwrst.txt, vmwrst.ini and
        /// vmwRestoreLog.txt, so the next Launch shows the login dialog again.
        /// </summary>
        private void bgVMwRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                btnResore.Enabled = linkLabelRestore.Enabled = btnBrowseVMwareDir.Enabled = true;
                lblRestoreProgVMware.Hide();
                IsRestoreInProgress = false;
                // Removing the marker files ends the login-skip in Launch; vmwrst.ini held the
                // saved login read by CheckForEmptyValues.
                Util.DeleteFileEx(ApplicationDetails.AppDataPath + "\\IBCOMMON\\vmwrst.txt");
                Util.DeleteFileEx(ApplicationDetails.AppDataPath + "\\IBCOMMON\\vmwrst.ini");
                Util.DeleteFileEx(ApplicationDetails.AppDataPath + "\\IBCOMMON\\vmwRestoreLog.txt");
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Runs the restore off the UI thread. It gets VDDK ready through the client service, then
        /// for each selected VM reads its settings from backup.ini, creates the VM with create_vm
        /// (retrying once with a unique name), and uploads its disks with DoVMwareRestore. It
        /// finishes with logs and a summary dialog.
        /// </summary>
        private void bgVMwRestore_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                objUtil.Write_Trace("Entered bgVMwRestore_DoWork()");
                // An empty vmwrst.txt marks a running restore for Launch; it is rewritten with the
                // start time and session name once the session begins.
                objUtil.WriteFile(ApplicationDetails.AppDataPath + "\\IBCOMMON\\", "vmwrst.txt", "", Encoding.Unicode);
                File.Delete(ApplicationDetails.AppDataPath + "\\IBCOMMON\\vmwRestoreLog.txt");
                bool tryCreateNew = false;
                string ModVmname = string.Empty;
                // The version check only changes the progress text; the download request below is
                // sent either way.
                if (AdvanceBackupInterface.IsVddkDownloadRequired(strVMVersion))
                {

                    if (lblRestoreProgVMware.InvokeRequired)
                    {
                        lblRestoreProgVMware.Invoke(new MethodInvoker(delegate
                        {
                            lblRestoreProgVMware.Text = "Downloading VDDK file. Please wait. . .";
                        }));
                    }
                    else
                        lblRestoreProgVMware.Text = "Downloading VDDK file. Please wait. . .";
                }

                VmwareBackup.Vmware objVMware;

                #region Service Api for download and extracting VDDK
                try
                {
                    string sVDDKDLStatus = string.Empty;

                    //Delete old files vddk file before downloading new ones.
                    Util.DeleteFileEx(ApplicationDetails.AppDataPath + "\\IBCOMMON\\vddk.txt");
                    objUtil.Write_Trace("VMwareControl.bgVMwRestore_DoWork: Download VDDK from service.");
                    // Both flags are reset before subscribing and sending, so a value from an
                    // earlier run cannot end the wait.
                    bVDDKDownLoadSuccess = bVDDKDownloadRespReceived = false;
                    // The handler is attached before the request is sent, so a fast reply is not
                    // missed.
                    TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);
                    
                    // Call TCP service for VDDK download and unzip. Send VM version. 
                    TCPClientWrapper.Instance.SendMessage(new VDDKDownloadCommand(strVMVersion));

                    // "1" tells listeners a service request is pending; Instance_MessageReceived
                    // sends "0" when a response arrives.
                    if (StopServicePolling != null)
                        StopServicePolling(this, new Util.StatusEventArgs("1"));

                    // Check for response with some wait time
                    do
                    {
                        // Polls every 500 ms with no time limit. The wait ends when the TCP
                        // response flag is set or the service writes vddk.txt, which is read and
                        // deleted. A file saying "true" marks success, and an empty file ends the
                        // wait without success.
                        Thread.Sleep(500);
                        Application.DoEvents();

                        // When the service finishes, it creates vddk.txt; if found, stop waiting and verify the status
                        if(File.Exists(ApplicationDetails.AppDataPath + "\\IBCOMMON\\vddk.txt"))
                        {
                            // The status file is deleted right after reading, so the next request
                            // starts without it.
                            sVDDKDLStatus = File.ReadAllText(ApplicationDetails.AppDataPath + "\\IBCOMMON\\vddk.txt");
                            Util.DeleteFileEx(ApplicationDetails.AppDataPath + "\\IBCOMMON\\vddk.txt");
                            if (string.IsNullOrEmpty(sVDDKDLStatus))
                                break;

                            if (sVDDKDLStatus.Trim().ToLower() == "true")
                                bVDDKDownLoadSuccess = true;
                            Thread.Sleep(1000);
                            Application.DoEvents();
                            break;
                        }
                    } while (!bVDDKDownloadRespReceived);

                    // Detaches the handler whichever way the wait ended.
                    TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);

                    // code to return if VDDK download fails, else continue for restore
                    if (!bVDDKDownLoadSuccess)
                    {
                        // Without a successful download the user is told on the UI thread and
                        // DoWork returns; RunWorkerCompleted still cleans up.
                        objUtil.Write_Trace("VMwareControl.bgVMwRestore_DoWork: Unable to Download or Unzip VDDK from service()");
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new MethodInvoker(delegate
                            {
                                UserControls.MessageBoxForm.Show("Could not start VDDK service while downloading or unzipping. Try again.");
                            }));
                        }
                        else UserControls.MessageBoxForm.Show("Could not start VDDK service while downloading or unzipping. Try again.");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // An exception in the download stage is only logged, and the restore continues
                    // below.
                    objUtil.Write_Trace("Error in VMwareControl.bgVMwRestore_DoWork: Unable to Download or Unzip VDDK from service(). Reason: " + ex.ToString());
                }
                #endregion

                #region Initialize
                objVMware = new VmwareBackup.Vmware();
                restoreVMSuccess.Clear();
                restoreVMFailure.Clear();
                RestoreLogList.Clear();
                AnyOneRestoreFail = false;
                // The list passed by btnResore_Click: every checked "vmdk=" entry across all VMs.
                List<string> lstVmdkListAll = e.Argument as List<string>;
                List<string> lstVmNamesDetails = GetVmNameDetails(lstVmdkListAll, string.Empty, "vmnames");
                objUtil.Write_Trace("[bgVMwRestore_DoWork]: lstVmNamesDetails.Count : " + lstVmNamesDetails.Count);
                string datastore = string.Empty;
                string new_vmname = string.Empty;
                string poweron = string.Empty;
                string error_create = string.Empty;
                Hashtable newVmdkHashTable = null;
                List<string> lstVmDetails = new List<string>();
                // startTime and sSessionlog name the session log and the XML record written at the
                // end.
                startTime = DateTime.Now.ToLocalTime();
                Util.CreateTimeStampFile(ref sSessionlog);
                objUtil.Write_Log(string.Format("\\{0}\\{1}\\{2}\\{3}", Util.CurrentUser(ApplicationDetails.AppDataPath), "Session", "Restore", sSessionlog), "[HEADER:]");
                string sSessionReport = string.Empty;
                sSessionReport = startTime.Ticks + "\n";
                sSessionReport = sSessionReport + sSessionlog + "\n";
                objUtil.WriteFile(ApplicationDetails.AppDataPath + "\\IBCOMMON\\", "vmwrst.txt", sSessionReport, Encoding.Unicode);
                #endregion
                // Each VM is processed independently; an exception is logged and the next VM
                // follows.
                foreach (string sVmName in lstVmNamesDetails)
                {
                    try
                    {
                        #region Initialize
                        datastore = string.Empty;
                        new_vmname = string.Empty;
                        poweron = string.Empty;
                        error_create = string.Empty;
                        newVmdkHashTable = new Hashtable();
                        List<string> lstVmdkDetailsTF = new List<string>();
                        #endregion
                        UpdateProgressLabel(sVmName);

                        #region Fill Details
                        List<string> lstVmdkDetailsTemp = GetVmNameDetails(lstVmdkListAll, sVmName, "vmdk");
                        // Keeps the disk list as taken from the tree, because
                        // GetUpdatedVmdkDetailsList may change lstVmdkDetailsTemp through its ref
                        // argument; the second create_vm call uses this copy.
                        List<string> lstVmdkDetailsTempWithoutSize = new List<string>(lstVmdkDetailsTemp);
                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: lstVmdkDetails.Count : " + lstVmdkDetailsTemp.Count);
                        #endregion
                        List<string> newVmdksList = new List<string>();

                        #region Restore
                        string tempVMName = sVmName.Substring(sVmName.LastIndexOf("\\") + 1);
                        string tempBackupOfVMwareVM = string.Empty;
                        // ReplaceLastOccurrence joins host and VM with a space to match the backup
                        // folder naming.
                        string sBackupDir = System.IO.Path.DirectorySeparatorChar.ToString() + System.IO.Path.DirectorySeparatorChar.ToString() +
                            ReplaceLastOccurrence(sVmName, "\\", " ") + System.IO.Path.DirectorySeparatorChar.ToString();
                        string vmLocalRestorePath = strVMBackupDir + sBackupDir;
                        long vmSize = objUtil.GetVMLocalSize(vmLocalRestorePath);
                        // The byte size of the local backup goes into the "vmdkbytes" entry for
                        // create_vm.
                        objUtil.GetUpdatedVmdkDetailsList(vmLocalRestorePath, ref lstVmdkDetailsTemp);
                        string guestId = string.Empty;
                        // Settings come from the VM's section in its backup.ini. Missing values
                        // default to 0 for memory, displays and video sizes, 1 CPU, false for the
                        // flags and "automatic" for 3D rendering.
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "guestid", ref guestId);
                        string scsicontroller = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "scsicontroller", ref scsicontroller);
                        string memoryMB = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "memoryMB", ref memoryMB);
                        // A non-numeric value throws; the per-VM catch logs it and the loop moves
                        // on to the next VM.
                        int memoryMBInt = Convert.ToInt32(string.IsNullOrEmpty(memoryMB) ? "0" : memoryMB);
                        string numberOfCPU = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "numcpu", ref numberOfCPU);
                        int numberOfCPUInt = Convert.ToInt32(string.IsNullOrEmpty(numberOfCPU) ? "1" : numberOfCPU);
                        string networkAdapter = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "network_adapter", ref networkAdapter);
                        string networkAdapter1 = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "network_adapter1", ref networkAdapter1);
                        string firmWare = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "firmware", ref firmWare);
                        string videoNumDisplay = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "VideonumDisplays", ref videoNumDisplay);
                        int videoNumDisplayInt = Convert.ToInt32(string.IsNullOrEmpty(videoNumDisplay) ? "0" : videoNumDisplay);
                        string videoRamSize = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "videoramsize", ref videoRamSize);
                        long videoRamSizeInt = Convert.ToInt32(string.IsNullOrEmpty(videoRamSize) ? "0" : videoRamSize);
                        string videoGraphicsMemory = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "videographicsmemory", ref videoGraphicsMemory);
                        long videoGraphicsMemoryInt = Convert.ToInt32(string.IsNullOrEmpty(videoGraphicsMemory) ? "0" : videoGraphicsMemory);
                        string videoGraphicsMemoryBool = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "videoramsizespecified", ref videoGraphicsMemoryBool);
                        bool videoGraphicsMemoryBoolBool = Convert.ToBoolean(string.IsNullOrEmpty(videoGraphicsMemoryBool) ? "false" : videoGraphicsMemoryBool);
                        string video3GraphicsMemory = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "graphicsMemorySizeInKBSpecified", ref video3GraphicsMemory);
                        bool video3GraphicsMemoryBool = Convert.ToBoolean(string.IsNullOrEmpty(video3GraphicsMemory) ? "false" : video3GraphicsMemory);
                        string video3dRender = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "video3drender", ref video3dRender);
                        video3dRender = string.IsNullOrEmpty(video3dRender) ? "automatic" : video3dRender;
                        string video3dSuppor = string.Empty;
                        objUtil.ReadUserProfile(vmLocalRestorePath + "\\", "backup.ini", tempVMName, "enable3DSupport", ref video3dSuppor);
                        bool video3dSupportBool = Convert.ToBoolean(string.IsNullOrEmpty(video3dSuppor) ? "false" : video3dSuppor);

                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: Before create_vm()");
                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: strLiginIP: " + strLiginIP + " strLoginUserName:" + strLoginUserName + " strLoginPort:" + strLoginPort + " tempVMName:" + tempVMName + " vmSize: " + vmSize +
                            " guestId: " + guestId + " memoryMB:" + memoryMBInt + " scsicontroller:" + scsicontroller + " numberOfCPUInt: " + numberOfCPUInt + " networkAdapter:" + networkAdapter + " networkAdapter1:" + networkAdapter1 + 
                            " firmWare:" + firmWare + " videoNumDisplayInt:" + videoNumDisplayInt + " videoRamSizeInt:" + videoRamSizeInt + " videoGraphicsMemoryInt:" + videoGraphicsMemoryInt + " videoGraphicsMemoryBool: " + videoGraphicsMemoryBoolBool
                            + " video3dSupportBool:" + video3dSupportBool + " video3dRender:" + video3dRender + " video3GraphicsMemoryBool:" + video3GraphicsMemoryBool);
                        
                        // Packs the settings under the key names PrepareHashTable defines; the
                        // table goes to create_vm by reference.
                        Hashtable hTable = PrepareHashTable(vmSize, guestId, memoryMBInt, scsicontroller, numberOfCPUInt, networkAdapter, networkAdapter1, firmWare, videoNumDisplayInt,
                            videoRamSizeInt, videoGraphicsMemoryInt, videoGraphicsMemoryBoolBool, video3dSupportBool, video3dRender, video3GraphicsMemoryBool);
                         
                        try
                        {
                            // create_vm returns the datastore, a map from original to new disk
                            // names, the created VM name, the current power state and any error
                            // text, all by reference. An exception is logged and the returned
                            // values stay as they were.
                            objVMware.create_vm(strLiginIP, strLoginUserName, strLoginPassword,
                                        strLoginPort, tempVMName, lstVmdkDetailsTemp.ToArray(), ref datastore, ref newVmdkHashTable, ref new_vmname, ref poweron, ref error_create, ref hTable);
                        }
                        catch(Exception ex)
                        {
                            objUtil.Write_Trace("Error in VMWareControl.bgVMwRestore_DoWork - objVMware.create_vm1: " + ex.ToString());
                        }

                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: After create_vm()");
                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: datastore: " + datastore + " new_vmname:" + new_vmname + " poweron:" + poweron + " error_create:" + error_create);

                        #endregion

                        #region PowerOn Check

                        // A VM reported as "poweredon" is recorded as failed with an explanatory
                        // log line and skipped without uploading.
                        if (poweron.ToLowerInvariant() == "poweredon")
                        {
                            string strMsg = "Restore failed for Virtual machine: " + tempVMName + ".  Reason: VM is in Powered On state. Please switch off the virtual machine to continue restore.";
                            restoreVMFailure.Add(tempVMName);
                            objUtil.Write_Trace(strMsg);
                            RestoreLogList.Add(strMsg);
                            AnyOneRestoreFail = true;
                            if (error_create.Length > 0)
                            {
                                objUtil.Write_Trace(error_create);
                                RestoreLogList.Add(error_create);
                            }
                            continue;
                        }

                        #endregion

                        // On a create error the VM is created again under a unique name, e.g.
                        // "web01" becomes "web01_id" plus the current tick count. All outputs are
                        // reset first and a new Vmware object is used. tempBackupOfVMwareVM keeps
                        // the original name for messages.
                        if (error_create.Length > 0)
                        {

                            string strMsg = "Unable to create the Virtual machine: " + tempVMName + ". Unable to upload vmdk files. Reason: " + error_create;
                            objUtil.Write_Trace(strMsg);
                            #region Try again VM Name with different name.
                            try
                            {
                                // ModVmname is later passed to DoVMwareRestore so it can remove
                                // the suffix when locating the local backup folder.
                                ModVmname = "_id" + DateTime.Now.Ticks + "";
                                tempBackupOfVMwareVM = tempVMName;
                                tempVMName = tempVMName + ModVmname;
                                tryCreateNew = true;
                                datastore = "";
                                newVmdkHashTable = new Hashtable();
                                new_vmname = "";
                                poweron = "";
                                error_create = "";
                                hTable = new Hashtable();
                                hTable = PrepareHashTable(vmSize, guestId, memoryMBInt, scsicontroller, numberOfCPUInt, networkAdapter, networkAdapter1, firmWare, videoNumDisplayInt,
                                    videoRamSizeInt, videoGraphicsMemoryInt, videoGraphicsMemoryBoolBool, video3dSupportBool, video3dRender, video3GraphicsMemoryBool);
                                try
                                {
                                    objVMware = new VmwareBackup.Vmware();
                                    objUtil.Write_Trace("2nd Try VMware restore: " + tempVMName);
                                    objUtil.Write_Trace("strLiginIP: " + strLiginIP + "strLoginUserName: " + strLoginUserName + "  strLoginPort: " + strLoginPort + " tempVMName: " + tempVMName + " lstVmdkDetailsTempWithoutSize.ToArray(): " + lstVmdkDetailsTempWithoutSize.ToArray() + " ref datastore: " + datastore + " ref newVmdkHashTable: " + newVmdkHashTable + " ref new_vmname: " + new_vmname + " ref VMPowerOnState: " + poweron + " ref error_create: " + error_create + " ref hTable: " + hTable);
                                    // The second attempt passes the unmodified disk copy rather
                                    // than the updated list.
                                    objVMware.create_vm(strLiginIP, strLoginUserName, strLoginPassword,
                                        strLoginPort, tempVMName, lstVmdkDetailsTempWithoutSize.ToArray(), ref datastore, ref newVmdkHashTable, ref new_vmname, ref poweron, ref error_create, ref hTable);
                                }
                                catch (Exception ex)
                                {
                                    objUtil.Write_Trace("Error in VMWareControl.bgVMwRestore_DoWork - objVMware.create_vm 2nd try: " + ex.ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                objUtil.Write_Trace("Error in VMWareControl.bgVMwRestore_DoWork 2nd: " + ex.ToString());
                            }
                            objUtil.Write_Trace("[bgVMwRestore_DoWork]: datastore: " + datastore + " new_vmname:" + new_vmname + " poweron:" + poweron + " error_create:" + error_create);
                            #endregion
                            // A second failure records the original name as failed and skips the
                            // upload.
                            if (error_create.Length > 0)
                            {

                                strMsg = "Unable to create the Virtual machine: " + tempBackupOfVMwareVM + ". Unable to upload vmdk files. Reason: " + error_create;
                                restoreVMFailure.Add(tempBackupOfVMwareVM);
                                objUtil.Write_Trace("After 2nd try. " + strMsg);
                                RestoreLogList.Add(strMsg);
                                AnyOneRestoreFail = true;
                                continue;
                            }
                            else
                                objUtil.Write_Trace("[VMware restore] 2nd try no error. Proceed to restore");

                        }
                        // When create_vm returned renamed disks and a VM name, each original disk
                        // present in the map contributes its new name in list order. The VM's full
                        // entries are then rewritten with GetModifiedVMPath.
                        if (newVmdkHashTable.Count > 0 && new_vmname.Length > 0)
                        {
                            for (int i = 0; i < lstVmdkDetailsTemp.Count; i++)
                            {
                                if (newVmdkHashTable.ContainsKey(lstVmdkDetailsTemp[i]))
                                {
                                    string lstNew = newVmdkHashTable[(object)lstVmdkDetailsTemp[i]].ToString();
                                    newVmdksList.Add(lstNew);
                                }
                            }
                            // Entries and new names are paired by index i, so the order of
                            // newVmdksList must follow the order of the VM's entries.
                            lstVmDetails = GetVmNameDetails(lstVmdkListAll, sVmName, "fullpath");
                            for (int i = 0; i < lstVmDetails.Count; i++)
                            {
                                // Gives "prefix\...\newVM\newDisk" while keeping the
                                // datacenter/host part, so DoVMwareRestore parses it the same way
                                // as an original entry.
                                string strTemp = GetModifiedVMPath(lstVmDetails[i], new_vmname, newVmdksList[i]);
                                lstVmdkDetailsTF.Add(strTemp);
                            }

                        }
                        else
                        {
                            // Without renames the original "vmdk=" entries for this VM are
                            // uploaded unchanged.
                            lstVmdkDetailsTF = GetVmNameDetails(lstVmdkListAll, sVmName, "fullpath");
                        }

                        // tempVMName carries the "_id" suffix after a second attempt, and
                        // tryCreateNew tells DoVMwareRestore to remove it when building local
                        // paths.
                        DoVMwareRestore(lstVmdkDetailsTF, tempVMName, tryCreateNew, ModVmname);
                        objUtil.Write_Trace("Exited bgVMwRestore_DoWork()");
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("bgVMwRestore_DoWork(): Inside For loop: " + objUtil.FormatExceptionData(ex));
                    }
                }

                // The summary text lists successful and failed VMs separated by commas; the dialog
                // below shows the same two lists.
                StringBuilder sbResult = new StringBuilder();
                sbResult.Append(
                    "VMware Restore operation status summary:" + Environment.NewLine + Environment.NewLine);
                if (restoreVMSuccess.Count > 0)
                {
                    sbResult.Append("Restore operation completed successfully for following VM: " + Environment.NewLine);
                    string strVMNames = string.Empty;
                    foreach (string strVMName in restoreVMSuccess)
                    {
                        strVMNames = strVMNames + strVMName + ",";
                    }
                    strVMNames = strVMNames.TrimEnd(new char[] { ',' });
                    sbResult.Append(strVMNames);
                    sbResult.Append(Environment.NewLine + Environment.NewLine);
                }
                if (restoreVMFailure.Count > 0)
                {
                    sbResult.Append("Restore operation failed for following VM: " + Environment.NewLine);
                    string strVMNames = string.Empty;
                    foreach (string strVMName in restoreVMFailure)
                    {
                        strVMNames = strVMNames + strVMName + ",";
                    }
                    strVMNames = strVMNames.TrimEnd(new char[] { ',' });
                    sbResult.Append(strVMNames);
                    sbResult.Append(Environment.NewLine);
                    sbResult.Append("Reason: Uploading of vmdk failed.");
                }

                try
                {
                    // An empty log counts as a failure. The XML record gets status 0 if any VM
                    // failed and 1 otherwise, with half the log line count as its item count.
                    if (RestoreLogList.Count == 0)
                    {
                        AnyOneRestoreFail = true;
                    }
                    objUtil.Write_Log(string.Format("\\{0}\\{1}\\{2}\\{3}", Util.CurrentUser(
                        ApplicationDetails.AppDataPath), "Session", "Restore", sSessionlog),
                        string.Join("\n", RestoreLogList));

                    // The session record runs from startTime to now under the current user,
                    // labelled "VMware restore".
                    objUtil.WriteToXMLFile(startTime, DateTime.Now.ToLocalTime(),
                        Util.CurrentUser(ApplicationDetails.AppDataPath), sSessionlog,
                        AnyOneRestoreFail ? 0 : 1,
                        RestoreLogList.Count/2, 0, 0, 0, "VMware restore", "string", true);
                    objUtil.WriteFile_Append(ApplicationDetails.AppDataPath + "\\IBCOMMON\\", "vmwRestoreLog.txt", string.Join("\n", RestoreLogList), Encoding.Unicode);
                }
                catch { }

                // DoWork runs on a worker thread, so the summary dialog is created and shown
                // through Invoke on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        AdvanceBackup.VMware.vmwRestoreSummary restoreSummary = new vmwRestoreSummary(restoreVMSuccess, restoreVMFailure);
                        restoreSummary.ShowDialog();
                    }));
                }
                else
                {
                    AdvanceBackup.VMware.vmwRestoreSummary restoreSummary = new vmwRestoreSummary(restoreVMSuccess, restoreVMFailure);
                    restoreSummary.ShowDialog();
			        objUtil.Write_Trace(sbResult.ToString());
                }
            }
            catch (Exception ex)
            {
                UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_RESTORE_ERR") + ex.Message.ToString());
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Shows the VM name, the last path component, in the progress label, marshalling to the UI
        /// thread when called from the worker.
        /// </summary>
        private void UpdateProgressLabel(string sVmName)
        {
            try
            {
                string sVmNameOnly = string.Empty;
                sVmNameOnly = sVmName.Substring(sVmName.LastIndexOf('\\') + 1);
                
                if (lblRestoreProgVMware.InvokeRequired)
                {
                    lblRestoreProgVMware.Invoke(new MethodInvoker(delegate
                    {
                        lblRestoreProgVMware.Text = "VMware data restore operation is in progress for VM: " + sVmNameOnly + " . . .";
                    }));
                }
                else
                    lblRestoreProgVMware.Text = "VMware data restore operation is in progress for VM: " + sVmNameOnly + " . . .";
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Uploads each disk of one VM with the external tool and records a VM-level result. For
        /// every entry it builds the local file path, the command line and a one-off psd.txt
        /// holding the password, runs the tool, and treats inc_stat.txt appearing in the tool
        /// folder as success. Any failed disk marks the whole VM failed.
        /// </summary>
        private void DoVMwareRestore(List<string> VmdkListItems, string originalvmName, bool bSecondTry, string id_timeTick)
        {
            objUtil.Write_Trace("Entered DoVMwareRestore()");
            bool bVmdkRestoreSuccess = true;
            try
            {
                string vmDataCenter = string.Empty;
                string vmIP = string.Empty;
                string vmName = string.Empty;

                string vmdkFullPath = string.Empty;
                string vmdk = string.Empty;

                string NewVMNameWithTick = string.Empty;
                // Tool folder for the default version; psd.txt is written here and the tool's
                // inc_stat.txt is expected here.
                string diskdestdir = Application.StartupPath + "\\bin\\";

                string vmdkCompletePath = string.Empty;
                string vmdkCompletePathHashTable = string.Empty;

                string destId = txtBackupDir.Text.Trim();

                string executablepath = Application.StartupPath + "\\bin\\vmdisk.exe";

                // Fills any blank login value from vmwrst.ini, needed when the restore continues
                // after a relaunch.
                CheckForEmptyValues();

                // Versions 6.5, 6.7, 7.0 and 8.0 switch both the executable and the working folder
                // to "bin 6.5".
                if (strVMVersion.StartsWith("6.5") || strVMVersion.StartsWith("6.7") || strVMVersion.StartsWith("7.0") || strVMVersion.StartsWith("8.0"))
                {
                    executablepath = Application.StartupPath + "\\bin 6.5\\vmdisk6.5.exe";
                    diskdestdir = Application.StartupPath + "\\bin 6.5\\";
                }


                // After a second create attempt the local folder still carries the original name,
                // so the "_id..." suffix is cut off, e.g. "web01_id638" with id "_id638" gives
                // "web01".
                if (bSecondTry)
                {
                    try
                    {
                        if (originalvmName.Contains(id_timeTick))
                        {
                            NewVMNameWithTick = originalvmName.Substring(0, originalvmName.LastIndexOf(id_timeTick));
                        }
                        else
                            NewVMNameWithTick = originalvmName;
                    }
                    catch
                    {
                    }
                }
                // Each entry is parsed the way GetVmNameDetails parses it: four parts for
                // datacenter/host/VM/disk, three for host/VM/disk.
                foreach (string vmpair in VmdkListItems)
                {
                    try
                    {
                        vmdkCompletePathHashTable = string.Empty;
                        string[] vmipdcfolderpair = vmpair.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                        if (vmipdcfolderpair.Length == 4)
                        {
                            vmDataCenter = vmipdcfolderpair[0].ToString().Replace("vmdk=", string.Empty);
                            vmIP = vmipdcfolderpair[1].ToString().Trim();
                            vmdk = vmipdcfolderpair[3].ToString().Trim();// Vmdk
                            // The file name is the text after the last "/" of the disk entry; the
                            // full disk text is passed to the tool as the target.
                            vmdkFullPath = vmipdcfolderpair[3].ToString().Trim().Substring(vmipdcfolderpair[3].ToString().Trim().LastIndexOf("/") + 1);
                            vmName = vmipdcfolderpair[2].ToString().Trim();
                            if (string.IsNullOrEmpty(NewVMNameWithTick))
                            {
                                NewVMNameWithTick = vmName;
                            }
                            // The folder uses the suffix-free name after a second attempt and
                            // originalvmName otherwise.
                            if (bSecondTry)
                                vmdkCompletePathHashTable = destId + "\\" + vmDataCenter + "\\" + vmIP + " " + NewVMNameWithTick + "\\" + vmdkFullPath;
                            else
                                vmdkCompletePathHashTable = destId + "\\" + vmDataCenter + "\\" + vmIP + " " + originalvmName + "\\" + vmdkFullPath;
                        }
                        else if (vmipdcfolderpair.Length == 3)
                        {
                            vmIP = vmipdcfolderpair[0].ToString().Replace("vmdk=", string.Empty);
                            vmdk = vmipdcfolderpair[2].ToString().Trim();// Vmdk
                            vmdkFullPath = vmipdcfolderpair[2].ToString().Trim().Substring(vmipdcfolderpair[2].ToString().Trim().LastIndexOf("/") + 1);
                            vmName = vmipdcfolderpair[1].ToString().Trim();
                            if (string.IsNullOrEmpty(NewVMNameWithTick))
                            {
                                NewVMNameWithTick = vmName;
                            }
                            if (bSecondTry)
                                vmdkCompletePathHashTable = destId + "\\" + vmIP + " " + NewVMNameWithTick + "\\" + vmdkFullPath;
                            else
                                vmdkCompletePathHashTable = destId + "\\" + vmIP + " " + originalvmName + "\\" + vmdkFullPath;
                        }

                        // A missing local disk file only shows a message; the disk is not run and
                        // the VM's success flag is left unchanged.
                        if (File.Exists(vmdkCompletePathHashTable))
                        {
                            // The command line carries a fixed placeholder for the password; the
                            // actual text is written to psd.txt just below.
                            vmdkCompletePath = "-clone \"" + vmdkCompletePathHashTable + "\" -host \"" + strLiginIP + "\" -user \"" + strLoginUserName + "\" -password \"******\" \"" + vmdk + "\"";
                            // For 6.5 and later the tool also gets the VM's managed object
                            // reference and the host's certificate thumbprint. The reference is
                            // looked up by vmName in the table from CLONE_MOREF_all, and the table
                            // is logged.
                            if (strVMVersion.StartsWith("6.5") || strVMVersion.StartsWith("6.7") || strVMVersion.StartsWith("7.0") || strVMVersion.StartsWith("8.0"))
                            {
                                VmwareBackup.Vmware clsVMWareClone = new VmwareBackup.Vmware();
                                Hashtable hashResult = clsVMWareClone.CLONE_MOREF_all(strLiginIP, strLoginUserName, strLoginPassword, strLoginPort, null, null);
                                string thumbprint = clsVMWareClone.getThumbprint(strLiginIP);
                                // When no reference is found, an empty quoted string is passed so
                                // the argument list keeps its shape.
                                string moref = (string)hashResult[vmName];
                                if (string.IsNullOrEmpty(moref))
                                    moref = "\"\"";
                                objUtil.Write_Trace("vmware restore 6.5/6.7/7.0");
                                objUtil.Write_Trace("VMware Restore HASH_VMRestore:: ");
                                objUtil.File_WriteAppend(Application.StartupPath + "\\bin 6.5\\", "vmwrestoretrace6.5.txt", "VMware Restore HASH_VMRestore:: ", true, true);
                                foreach (DictionaryEntry de in hashResult)
                                {
                                    objUtil.Write_Trace(String.Format("{0} = {1}", de.Key, de.Value));
                                    objUtil.File_WriteAppend(Application.StartupPath + "\\bin 6.5\\", "vmwrestoretrace6.5.txt", String.Format("{0} = {1}", de.Key, de.Value), true, true);
                                }
                                vmdkCompletePath = "-clone \"" + vmdkCompletePathHashTable + "\" -host \"" + strLiginIP + "\" -user \"" + strLoginUserName + "\" -password \"******\" -vm moref=\"" + moref + "\" -thumb \"" + thumbprint + "\" \"" + vmdk + "\"";
                            }
                            // psd.txt is recreated for every disk and deleted after the tool
                            // exits.
                            if (File.Exists(diskdestdir + "psd.txt"))
                            {
                                Util.DeleteFileEx(diskdestdir + "psd.txt");
                            }
                            StreamWriter sw = new StreamWriter(diskdestdir + "psd.txt", false);
                            if (sw != null)
                            {
                                sw.Write(strLoginPassword);
                                sw.Close();
                            }
                            // The start line is logged per disk, with the VM name in
                            // RestoreLogList and the disk name in vmwrst.txt.
                            RestoreLogList.Add("Started VMware Restore '" + vmName + "'");
                            objUtil.WriteFile_Append(ApplicationDetails.AppDataPath + "\\IBCOMMON\\", "vmwrst.txt", "Started VMware Restore '" + vmdk + "\n", Encoding.Unicode);


                            //Copying diskimage files from app folder to exeConfig folder
                            string sDir = "bin\\";
                            // The tool is copied from the application folder into its bin folder,
                            // overwriting and clearing attributes, after Util.IsExeRunning is
                            // called for that file name.
                            string sFile = "vmdisk.exe";
                            if (strVMVersion.StartsWith("6.5") || strVMVersion.StartsWith("6.7") || strVMVersion.StartsWith("7.0") || strVMVersion.StartsWith("8.0"))
                            {
                                sFile = "vmdisk6.5.exe";
                                sDir = "bin 6.5\\";
                            }
                            Util.IsExeRunning(sFile, true);

                            string src = Application.StartupPath.ToString().Trim() + "\\";
                            try
                            {
                                if (File.Exists(src + sFile))
                                {
                                    File.Copy(src + sFile, src + sDir + sFile, true);
                                    File.SetAttributes(src + sDir + sFile, FileAttributes.Normal);
                                }
                            }
                            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }

                            objUtil.Write_Trace("New VMware Restore commands:: cmdlineargs: " + vmdkCompletePath);
                            string sSessionLogfilePath = string.Empty;
                            if (strVMVersion.StartsWith("6.5") || strVMVersion.StartsWith("6.7") || strVMVersion.StartsWith("7.0") || strVMVersion.StartsWith("8.0"))
                            {
                                sSessionLogfilePath = Application.StartupPath + "\\bin 6.5\\";
                                objUtil.File_WriteAppend(sSessionLogfilePath, "vmwrestoretrace6.5.txt", "VMware Restore commands from GUI:: " + vmdkCompletePath, true, true);
                            }
                            else
                            {
                                sSessionLogfilePath = Application.StartupPath + "\\bin\\";
                                objUtil.File_WriteAppend(sSessionLogfilePath, "vmwrestoretrace.txt", "VMware Restore commands from GUI:: " + vmdkCompletePath, true, true);
                            }

                            // inc_stat.txt is deleted before the run, so its presence afterwards
                            // reflects only this disk.
                            string vmdkSaveFilePath = sSessionLogfilePath + "inc_stat.txt";

                            if (File.Exists(vmdkSaveFilePath))
                            {
                                Util.DeleteFileEx(vmdkSaveFilePath);
                            }

                            // Blocks until the tool exits; only then is the outcome read.
                            ShellExeVMRestore(executablepath, vmdkCompletePath, strVMVersion);
                            Util.DeleteFileEx(diskdestdir + "psd.txt");

                            string msg = string.Empty;

                            // No status file means the upload failed. The message names both the
                            // original and the updated VM name when they differ.
                            if (!File.Exists(vmdkSaveFilePath))
                            {
                                if ((!string.IsNullOrEmpty(vmName)) && (vmName != originalvmName))
                                {
                                    msg = "Uploading of vmdk " + vmdk + " failed for Virtual Machine. \nOriginal VM Name: " + originalvmName + " Updated VM Name:" + vmName + " Vmdk:" + vmdkFullPath + " SourceIP: " + vmIP + " DestinationIP: " + strLiginIP;
                                }
                                else
                                {
                                    msg = "Uploading of vmdk " + vmdk + " failed for Virtual Machine: " + vmName + " Vmdk:" + vmdkFullPath + " SourceIP: " + vmIP + " DestinationIP: " + strLiginIP;
                                }
                                msg = msg + Environment.NewLine + "Reason: Check for Network connection issues, less storage space in the VM, or invalid VM license\n";
                                bVmdkRestoreSuccess = false;
                                AnyOneRestoreFail = true;
                            }
                            else
                            {
                                if ((!string.IsNullOrEmpty(vmName)) && (vmName != originalvmName))
                                    msg = "Uploading of vmdk " + vmdk + " completed for Virtual Machine. \nOriginal VM Name: " + originalvmName + " Updated VM Name: " + vmName + " Vmdk:" + vmdkFullPath + " SourceIP: " + vmIP + " DestinationIP: " + strLiginIP;
                                else
                                    msg = "Uploading of vmdk " + vmdk + " completed for Virtual Machine: " + vmName + " Vmdk:" + vmdkFullPath + " SourceIP: " + vmIP + " DestinationIP: " + strLiginIP;
                            }
                            objUtil.Write_Trace("[DoVMwareRestore] : " + msg);
                            RestoreLogList.Add(msg);
                            objUtil.WriteFile_Append(ApplicationDetails.AppDataPath + "\\IBCOMMON\\", "vmwrst.txt", msg + "\n", Encoding.Unicode);
                        }
                        else
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_VMDK_NOT_FOUND") + "\n" + vmdkCompletePathHashTable);
                        }
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("DoVMwareRestore(): Inside for loop: " + objUtil.FormatExceptionData(ex));
                    }
                }
				
                // A VM with no entries keeps the initial true and is reported as successful. The
                // recorded name is vmName when it differs from originalvmName.
                if (bVmdkRestoreSuccess)
                {
                    if ((!string.IsNullOrEmpty(vmName)) && (vmName != originalvmName))
                    {
                        restoreVMSuccess.Add(vmName);
                        RestoreLogList.Add("Completed VM restore " + vmName);
                    }
                    else
                    {
                        restoreVMSuccess.Add(originalvmName);
                        RestoreLogList.Add("Completed VM restore " + originalvmName);
                    }
                }
                else
                {
                    if ((!string.IsNullOrEmpty(vmName)) && (vmName != originalvmName))
                    {
                        restoreVMFailure.Add(vmName);
                        RestoreLogList.Add("Failed VM restore " + vmName);
                    }
                    else
                    {
                        restoreVMFailure.Add(originalvmName);
                        RestoreLogList.Add("Failed VM restore " + originalvmName);
                    }
                }
                objUtil.Write_Trace("Exited DoVMwareRestore()");
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }

        }

        /// <summary>
        /// Restores blank login fields from section ELMERAIDRIVE of IBCOMMON\vmwrst.ini, written by
        /// btnResore_Click. Non-blank fields are never overwritten, and the stored password is
        /// decrypted with Util.DecryptContent.
        /// </summary>
        private void CheckForEmptyValues()
        {
            // If Null then Read values from ini file
            string strValue = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(strVMVersion))
                {
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "VMVersion", ref strValue);
                    strVMVersion = strValue.Trim();
                }
                if (string.IsNullOrEmpty(strLiginIP))
                {
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "LoginIP", ref strValue);
                    strLiginIP = strValue.Trim();
                }
                if (string.IsNullOrEmpty(strLoginPort))
                {
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "LoginPort", ref strValue);
                    strLoginPort = strValue.Trim();
                }
                if (string.IsNullOrEmpty(strLoginUserName))
                {
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "LoginUserName", ref strValue);
                    strLoginUserName = strValue.Trim();
                }
                if (string.IsNullOrEmpty(strLoginPassword))
                {
                    strValue = string.Empty;
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "LoginPassword", ref strValue);
                    strLoginPassword = Util.DecryptContent(strValue.Trim());
                }
            }
            catch (Exception ex) { objUtil.Write_Trace("Error in VMwareControl.CheckForEmptyValues: " + ex.ToString()); }
        }
        /// <summary>
        /// Builds the VM settings table handed to create_vm. The key strings, including
        /// "memeory_inmb" and "scscicontroller", are what create_vm receives, so renaming one
        /// changes that exchange. All keys are distinct, so Add cannot throw for duplicates.
        /// </summary>
        private Hashtable PrepareHashTable(long vmSize, string guestId, int memoryMBInt,
                            string scsicontroller, int numberOfCPUInt, string networkAdapter, string networkAdapter1,
                            string firmWare, int videoNumDisplayInt, long videoRamSizeInt, long videoGraphicsMemoryInt,
                            bool videoGraphicsMemoryBool, bool video3dSupportBool, string video3dRender, bool video3GraphicsMemoryBool)
        {
            Hashtable hTable = new Hashtable();

            try
            {
                // vmdkbytes is the local backup size from GetVMLocalSize; the remaining values
                // come from backup.ini with the defaults applied in DoWork.
                hTable.Add("vmdkbytes", vmSize);
                hTable.Add("guestid", guestId);
                hTable.Add("memeory_inmb", memoryMBInt);
                hTable.Add("scscicontroller", scsicontroller);
                hTable.Add("numcpu", numberOfCPUInt);
                hTable.Add("network_adapter", networkAdapter);
                hTable.Add("network_adapter1", networkAdapter1);
                hTable.Add("firmware", firmWare);
                hTable.Add("videonumdisplay", videoNumDisplayInt);
                hTable.Add("videoramsize", videoRamSizeInt);
                hTable.Add("videographicsmemory", videoGraphicsMemoryInt);
                hTable.Add("bvideoramsizespecified", videoGraphicsMemoryBool);
                hTable.Add("bvideo3dsupport", video3dSupportBool);
                hTable.Add("svideo3drender", video3dRender);
                hTable.Add("bvideo3graphicsmemory", video3GraphicsMemoryBool);
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }

            return hTable;
        }
        private string GetModifiedVMPath(string oldPath, string newVMName, string newVmdkName)
        {
            string sNewPath = string.Empty;
            try
            {
                string[] tempListVM = oldPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                // The "vmdk=" prefix stays on the first part, so DoVMwareRestore strips it as it
                // does for original entries.
                if (tempListVM.Length == 4)
                {
                    string ip = tempListVM[0];
                    string folder = tempListVM[1].ToString().Trim();// Folder
                    sNewPath = ip + Path.DirectorySeparatorChar.ToString() + folder + Path.DirectorySeparatorChar.ToString() + newVMName + Path.DirectorySeparatorChar.ToString() + newVmdkName;
                }
                else if (tempListVM.Length == 3)
                {
                    string ip = tempListVM[0];
                    sNewPath = ip + Path.DirectorySeparatorChar.ToString() + newVMName + Path.DirectorySeparatorChar.ToString() + newVmdkName;
                }
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }

            return sNewPath;
        }

        /// <summary>
        /// Starts a restore of the checked disks. It refuses while vmwbkp.txt exists or no folder
        /// is chosen, and makes sure the VDDK VerifySSLCertificates registry value exists. After
        /// confirmation it resolves mapped or UNC folders and stores the login in vmwrst.ini. The
        /// worker is started with every "vmdk=" entry.
        /// </summary>
        private void btnResore_Click(object sender, EventArgs e)
        {
            string vmdkPath = string.Empty;
            string SearchPath = string.Empty;
            string vmdkFileSize = string.Empty;
            string vmdkUploadSpeed = string.Empty;
            string diskdestdir = string.Empty;
            strVMBackupDir = txtBackupDir.Text.Trim();
            string newPower = string.Empty;
            List<string> lstVmdkListAll = new List<string>();
            try
            {
                // vmwbkp.txt marks a running VMware backup; restore waits until it is gone.
                if (File.Exists(ApplicationDetails.AppDataPath + "\\IBCOMMON\\vmwbkp.txt"))
                {
                    UserControls.MessageBoxForm.Show("VMware backup is in progress, try later.");
                    return;
                }
                if (string.IsNullOrEmpty(txtBackupDir.Text.Trim()))
                {
                    
                    UserControls.MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_SEL_BKP_DIR"), IBIDVMWAREDATA));
                    txtBackupDir.Focus();
                    return;
                }
                // diskdestdir is computed here for the version but not used later in this method.
                diskdestdir = Application.StartupPath + "\\bin\\vmdisk.exe";
                if (!string.IsNullOrEmpty(strVMVersion))
                {
                    if (strVMVersion.StartsWith("6.5") || strVMVersion.StartsWith("6.7") || strVMVersion.StartsWith("7.0") || strVMVersion.StartsWith("8.0"))
                    {
                        diskdestdir = Application.StartupPath + "\\bin 6.5\\vmdisk6.5.exe";
                    }
                }
                // Each root's children are scanned with GetCheckedNodes, keeping only "vmdk="
                // lines. The prefix-free copies let Launch re-tick the tree during a running
                // restore.
                lstRestoreCheckedItems.Clear();
                for (int i = 0; i < tvVMwareRestore.Nodes.Count; i++)
                {
                    string strSelectedNodes = GetCheckedNodes(tvVMwareRestore.Nodes[i].Nodes, false);
                    foreach (string strNode in strSelectedNodes.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (strNode.StartsWith("vmdk="))
                        {
                            lstVmdkListAll.Add(strNode);
                            lstRestoreCheckedItems.Add(strNode.Replace("vmdk=", string.Empty));
                        }
                    }
                }
                if (lstVmdkListAll.Capacity <= 0)
                {
                    UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_SEL_VM_4_RESTORE"));
                    return;
                }

                // If the VDDK key has no VerifySSLCertificates value, 0 is written as a DWORD; a
                // failed write is logged and the restore is not started.
                if (Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", @"SOFTWARE\Wow6432Node\VMware, Inc.\VMware Virtual Disk Development Kit", "VerifySSLCertificates") == null)
                {
                    if (!Util.WriteIntoRegistry("HKEY_LOCAL_MACHINE", @"SOFTWARE\Wow6432Node\VMware, Inc.\VMware Virtual Disk Development Kit", "VerifySSLCertificates", "0", "DWORD"))
                    {
                        objUtil.Write_Trace("Error: Unable to write into registry - HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\VMware, Inc.\\VMware Virtual Disk Development Kit");
                        return;
                    }
                }

                string vmName = string.Empty;
                vmdkPath = string.Empty; 
                SearchPath = string.Empty;
                foreach (string vmdk in lstVmdkListAll)
                {
                    vmdkPath = vmdk.Substring(vmdk.LastIndexOf("\\") + 1);
                    SearchPath = vmdkPath.Substring(0, vmdkPath.IndexOf("/"));
                    if (!vmName.Contains(SearchPath))
                    {
                        vmName = vmName + "\n" + SearchPath;
                    }
                    SearchPath = vmdk.Substring(vmdk.IndexOf("\\") + 1);
                    SearchPath = SearchPath.Substring(0, SearchPath.IndexOf("\\"));
                }

                // The user must accept the overwrite and power-off warnings; Cancel stops here.
                if (UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_WARNING") + "\n\n* " + UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_RST_OVERWRITE_VMDK").Trim() + "\n\n* " + UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_OFF_VM_BE_4_RST").Trim(), UserControls.MessageBoxFormButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }
                // A folder on a mapped drive letter is converted to UNC, e.g. "Z:\data\<name>"
                // with Z: mapped to "\\srv\share" becomes "\\srv\share\data\<name>". The mapping
                // dialog must return OK, and a different UNC it reports replaces the looked-up
                // one.
                string sNewBkpDir = strVMBackupDir;
                string s1stChar = sNewBkpDir[0].ToString();
                // Only a leading letter is checked; UNC folders start with "\" and are handled
                // further down.
                if (char.IsLetter(s1stChar, 0))
                {
                    DriveInfo objDrive = new DriveInfo(s1stChar);
                    if (objDrive.DriveType == DriveType.Network)
                    {
                        string UNCPath = objUtil.LetterToUNCPath(s1stChar);
                        if (string.IsNullOrEmpty(UNCPath.Trim()))
                        {
                            UserControls.MessageBoxForm.Show("VMWare Restore: Unable to get the UNC path of the source drive: " + s1stChar);
                            return;
                        }
                        sNewBkpDir = UNCPath + sNewBkpDir.Substring(2);
                        objUtil.Write_Trace("VMWareRestore UNC Path - Old: " + sNewBkpDir);
                        UserControls.DiskImageMapDetails mapDriveDetails = new UserControls.DiskImageMapDetails(s1stChar, UNCPath);
                        mapDriveDetails.StopServicePolling += new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                        DialogResult dlgResult = mapDriveDetails.ShowDialog();
                        mapDriveDetails.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                        if (dlgResult != DialogResult.OK)
                        {
                            return;
                        }
                        if (!string.IsNullOrEmpty(mapDriveDetails.UNCPath) && mapDriveDetails.UNCPath != UNCPath)
                        {
                            sNewBkpDir = sNewBkpDir.Replace(UNCPath, mapDriveDetails.UNCPath);
                        }
                        objUtil.Write_Trace("VMWareRestore UNC Path: After update: " + sNewBkpDir);
                        strVMBackupDir = sNewBkpDir;
                    }
                }
                // From here the controls stay disabled and IsRestoreInProgress stays true until
                // RunWorkerCompleted reverses both.
                btnResore.Enabled = linkLabelRestore.Enabled = btnBrowseVMwareDir.Enabled = false;
                IsRestoreInProgress = true;
                lblRestoreProgVMware.Show();
                // Folders starting with "\" are network paths. The client service is sent a
                // NetUseCommand with the stored credentials, and the path is rewritten with the
                // UNC it returns.
                if (txtBackupDir.Text.Trim().StartsWith(@"\"))
                {
                    btnResore.Enabled = false;
                    System.Windows.Forms.Application.DoEvents();

                    // The flag is reset before subscribing so only this request's response ends
                    // the wait.
                    bNetUseRespReceived = false;

                    // Attach event handler for receiving TCP responses. 
                    TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);
                    objUtil.Write_Trace("VMWareControl.btnRestore_Click: Deleting the NetUseCommandStatus file.");
                    // Delete the response file of TCP status to successfully proceed for next TCP operations
                    Util.DeleteFileEx(objUtil.APPDATA_PATH + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\" + "NetUseCommandStatus.txt");
                    Util.DeleteFileEx(objUtil.APPDATA_PATH + IBCOMMON + "\\MapTrmn.txt");

                    objUtil.Write_Trace("VMWareControl.btnRestore_Click: Sending NetUseCommand TCP message.");
                    // Send NetUseCommand message to client service to verify the network path before restore operation
                    TCPClientWrapper.Instance.SendMessage(new NetUseCommand(string.Empty, sUserEnteredUNC,strUsername1, strPassword));

                    // Signals that a service request is pending; the response handler sends "0".
                    if (StopServicePolling != null)
                        StopServicePolling(this, new Util.StatusEventArgs("1"));

                    // Check for response with some wait time
                    do
                    {
                        // Polls every 500 ms with message pumping and no time limit; it exits once
                        // Instance_MessageReceived has handled a NetUseCommand response.
                        Thread.Sleep(500);
                        Application.DoEvents();
                    } while (!bNetUseRespReceived);
                    // Detaches the handler once the response has arrived.
                    TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);

                    objUtil.Write_Trace("VMWareControl.btnResore_Click:  strSourceImgFile = " + sNewBkpDir);
                    objUtil.Write_Trace("VMWareControl.btnResore_Click: strNewUNC = " + strNewUNC);
                    // Update UNC path only soon after the client service finishes UNC path verification operation.
                    if (!string.IsNullOrEmpty(strNewUNC) && sNewBkpDir.StartsWith(sUserEnteredUNC) && (!sNewBkpDir.StartsWith(strNewUNC)))
                    {
                        string sUserUnc = sNewBkpDir.Trim(new char[] { '\\' });
                        //remove machine name from user entered UNC path
                        if (sUserUnc.Contains("\\"))
                        {
                            sUserUnc = sUserUnc.Substring(sUserUnc.IndexOf('\\'));
                        }

                        //remove machine name from new UNC path.
                        string sUpdatedUnc = strNewUNC.Trim(new char[] { '\\' });
                        if (sUpdatedUnc.Contains("\\"))
                        {
                            sUpdatedUnc = sUpdatedUnc.Substring(0, sUpdatedUnc.IndexOf('\\'));
                        }
                        // The rewrite happens only when a new UNC exists, the folder starts with
                        // the user-entered UNC and does not already start with the new one.
                        sNewBkpDir = @"\\" + sUpdatedUnc + sUserUnc;
                    }
                    objUtil.Write_Trace("VMWareControl.btnResore_Click : VMWareRestore for path starting with \\ - UNC path after update : " + sNewBkpDir);
                    strVMBackupDir = sNewBkpDir;
                }

                #region Save Restore Login Configuration.
                // The login is saved so that CheckForEmptyValues can restore it after a relaunch;
                // the password goes through Util.EncryptString.
                objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "VMVersion", strVMVersion.ToString());
                objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "LoginIP", strLiginIP);
                objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "LoginPort", strLoginPort.ToString());
                objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "LoginUserName", strLoginUserName);
                objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", "vmwrst.ini", ELMERAIDRIVE, "LoginPassword", Util.EncryptString(strLoginPassword));
                #endregion

                // strRestoreFolder is what Launch shows in txtBackupDir when the screen is
                // reopened during this restore.
                strRestoreFolder = strVMBackupDir;
                // The entry list becomes e.Argument in bgVMwRestore_DoWork.
                bgVMwRestore.RunWorkerAsync(lstVmdkListAll);
            }
            catch (Exception ex)
            {
                UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_ERR_WHILE_RST") + ex.Message.ToString());
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Managed copy of the Win32 TVITEM structure sent with TVM_SETITEM. StructureToPtr copies
        /// fields in declaration order, so the order and types must match the native layout.
        /// </summary>
        public struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        /// <summary>
        /// Removes a node's check box by setting its state image index to zero through TVM_SETITEM.
        /// The structure is copied to unmanaged memory, which the finally block always frees.
        /// </summary>
        private void HideCheckBox(TreeNode node)
        {
            try
            {
                TVITEM tvi;
                tvi = new TVITEM();
                tvi.hItem = node.Handle;
                // The mask says only the state field is valid, and stateMask limits the change to
                // the state-image bits, which hold the check box image.
                tvi.mask = TVIF_STATE;
                tvi.stateMask = TVIS_STATEIMAGEMASK;
                tvi.state = 0;
                // SendMessage needs a pointer, so the structure is copied to unmanaged memory for
                // the duration of the call.
                IntPtr lparam = Marshal.AllocHGlobal(Marshal.SizeOf(tvi));
                try
                {
                    Marshal.StructureToPtr(tvi, lparam, false);
                    SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, lparam);
                }
                finally
                {
                    Marshal.FreeHGlobal(lparam);
                }
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Owner draws each row. Host ("ipaddr"), datacenter and disk nodes lose their check box
        /// and are drawn by default. Every other node, such as "backupvm", is drawn as black text
        /// at its bounds, so only VM rows stay checkable.
        /// </summary>
        private void tvVMwareRestore_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                // The check box is removed on every draw, since expanding or redrawing can show it
                // again; AfterExpand forces that repaint.
                if ((e.Node.Name == "ipaddr") || (e.Node.Name == "datacentre")
                    || (e.Node.Name == "vmdk"))
                {
                    HideCheckBox(e.Node);
                    e.DrawDefault = true;
                }
                else
                {
                    // The text is drawn at the node's bounds in the tree font, without selection
                    // highlighting.
                    e.Graphics.DrawString(e.Node.Text, e.Node.TreeView.Font, Brushes.Black, e.Node.Bounds.X, e.Node.Bounds.Y);
                }
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }
        /// <summary>
        /// Checking a datacenter or VM node sets all its children to the same state. Each child
        /// change raises AfterCheck again, but host and disk nodes stop the cascade, so a
        /// datacenter affects only its host nodes.
        /// </summary>
        private void tvVMwareRestore_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Name.ToString().ToLowerInvariant() != "ipaddr")
                {
                    // Names are compared lower-case, matching the keys given in FillRestoreTreeEsx
                    // and FillRestoreTreeVcenter.
                    if ((e.Node.Name.ToString().ToLowerInvariant() == "datacentre") || (e.Node.Name.ToString().ToLowerInvariant() == "backupvm"))
                    {
                        foreach (var child in e.Node.Nodes)
                        {
                            ((TreeNode)child).Checked = e.Node.Checked;
                        }
                    }
                }
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Repaints after expanding so newly shown rows go through DrawNode and lose their check
        /// boxes.
        /// </summary>
        private void tvVMwareRestore_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                tvVMwareRestore.Invalidate();
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }
        /// <summary>
        /// The tooltip text is assigned on click; toolTip1 shows it as a balloon on hover, with the
        /// delays set in the designer.
        /// </summary>
        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictOnlineBkpHelp, "Backup VMware virtual machine(s) data to \nlocal destination and upload to cloud.");
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }

        }

        /// <summary>
        /// Same click-to-assign tooltip as the online help icon, with the local-backup text.
        /// </summary>
        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictLocalBkpHelp, "Backup VMware virtual machine(s) \ndata to local destination.");
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }

        }

        /// <summary>
        /// Walks all nodes below treeNode. In backup mode each node is ticked when its FullPath is
        /// in lstCheckedItems and unticked otherwise. In restore mode each node sets its parent's
        /// check from lstRestoreCheckedItems and is expanded when found, so the parent ends with
        /// the state of its last child visited. Errors are swallowed.
        /// </summary>
        private void CheckRecursive(TreeNode treeNode, bool IsBackup)
        {
            try
            {
                foreach (TreeNode tn in treeNode.Nodes)
                {
                    if (IsBackup)
                    {
                        if (lstCheckedItems.Contains(tn.FullPath))
                            tn.Checked = true;
                        else
                            tn.Checked = false;
                    }
                    else
                    {
                        // Ticking the parent VM node raises AfterCheck, which ticks all of its
                        // disk nodes.
                        if (lstRestoreCheckedItems.Contains(tn.FullPath))
                        {
                            tn.Parent.Checked = true;
                            tn.Expand();
                            tn.EnsureVisible();
                        }
                        else
                            tn.Parent.Checked = false;
                    }
                    CheckRecursive(tn, IsBackup);
                }
            }
            catch { }
        }

        /// <summary>
        /// Restores the checked VMs and backup path from a saved backup set. It reads the
        /// first-login UserName, loads the set's VM list and builds datacenter\ip\name keys. Only
        /// the first entry supplies the path, e.g. "E:\VMBkp" becomes "E:\VMBkp\". Nothing happens
        /// before Launch has created objUtil.
        /// </summary>
        private void SelectionRetain(string backupSet)
        {
            try
            {
                string firstLoginVal = string.Empty;
                string tempFolder = string.Empty;
                // Returns early during construction, when rbOnlineBackup_CheckedChanged runs
                // before Launch.
                if (objUtil == null)
                    return;
                lstCheckedItems.Clear();
                txtTempPathBkp.Text = string.Empty;
                objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref firstLoginVal);
                List<Util.VMListDeatils> lstvms = objUtil.GetVMwareBackupsetContent(firstLoginVal, backupSet);
                if (lstvms.Count > 0)
                {
                    foreach (var vmlist in lstvms)
                    {
                        tempFolder = vmlist.vm_datacentre + "\\" + vmlist.vm_ip + "\\" + vmlist.vm_name;
                        if(!lstCheckedItems.Contains(tempFolder.Trim(new char[] { '\\' })))
                            lstCheckedItems.Add(tempFolder.Trim(new char[] { '\\' }));
                    }
                    // Every matching entry is expected to carry the same backup path, so only the
                    // first is used.
                    txtTempPathBkp.Text = lstvms[0].vmSrvDetails.BackupPath.TrimEnd(new char[] { '\\' }) + "\\"; 
                }
                // Ticks are applied below each root; roots themselves are not in lstCheckedItems.
                foreach (TreeNode depth1 in treeListViewCtrl1.TreeView.Nodes)
                {
                    CheckRecursive(depth1, true);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }
        /// <summary>
        /// Fires on both check and uncheck, so the work runs only for the radio that became
        /// checked.
        /// </summary>
        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Online mode disables the encryption combo, relabels and re-lays the path row,
                // and reloads the online set's selection.
                if (rbOnlineBkp.Checked)
                {
                    cmbLocalEncrypt.Enabled = false;
                    BackupTypeValue = BackupType.OnlineBackup;
                    lblLocalBkpPathVM.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_VMWARE_ONLINE_BKP_PATH");
                    txtTempPathBkp.Left = lblLocalBkpPathVM.Right + 5;
                    txtTempPathBkp.Width = btnBkpBrowsePath.Left - txtTempPathBkp.Left - 5;
                    btnBkpBrowsePath.Enabled = true;
                    lblVMwareBackup.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_VM_BKP_TO_ACC");
                    // Loads the set without "[Local]", matching the name SaveBackupSet writes for
                    // online backups.
                    string backupSet = string.Format("{0}({1})", Constants.VMWARE_BKPSET, strLiginIP);
                    SelectionRetain(backupSet);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }
        /// <summary>
        /// Local mode enables the encryption combo and labels the path according to its index. It
        /// fills an empty path with the stored portable drive letter, e.g. "E:\", and loads the
        /// "[Local]" set's selection.
        /// </summary>
        private void rbLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbLocalBkp.Checked)
                {
                    cmbLocalEncrypt.Enabled = true;
                    BackupTypeValue = BackupType.LocalBackup;
                    if (cmbLocalEncrypt.SelectedIndex == 0)
                    {
                        lblLocalBkpPathVM.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_VMWARE_LOCAL_BKP_PATH");
                    }
                    else
                    {
                        lblLocalBkpPathVM.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_VMWARE_LOCAL_ENC_BKP_PATH");
                    }
                    txtTempPathBkp.Left = lblLocalBkpPathVM.Right + 5;
                    txtTempPathBkp.Width = btnBkpBrowsePath.Left - txtTempPathBkp.Left - 5;

                    Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                    string pdrive = string.Empty;
                    // PortableDrive is read from the user profile; its first character is used as
                    // the drive letter.
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref pdrive);

                    if (pdrive.Length > 0)
                    {
                        pdrive = pdrive[0].ToString();
                        if (string.IsNullOrEmpty(txtTempPathBkp.Text.Trim()))
                            txtTempPathBkp.Text = pdrive + ":\\";
                        btnBkpBrowsePath.Enabled = true;
                    }
                    lblVMwareBackup.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_TO_YOUR_MACHINE");
                    // Matches the "[Local]" name SaveBackupSet writes when the local radio is
                    // checked.
                    string backupSet = string.Format("{0}({1}){2}", Constants.VMWARE_BKPSET, strLiginIP, "[Local]");
                    SelectionRetain(backupSet);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }
        /// <summary>
        /// Relabels the path row for the encryption choice and recomputes the box position, since
        /// the auto-sized label width changes with its text.
        /// </summary>
        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    lblLocalBkpPathVM.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_VMWARE_LOCAL_BKP_PATH");
                }
                else
                {
                    lblLocalBkpPathVM.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_VMWARE_LOCAL_ENC_BKP_PATH");
                }
                txtTempPathBkp.Left = lblLocalBkpPathVM.Right + 5;
                txtTempPathBkp.Width = btnBkpBrowsePath.Left - txtTempPathBkp.Left - 5;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Splits the list columns 30/50/20 percent of the control width, e.g. 610 px gives 183,
        /// 305 and 122. It also hides the CBT tooltip, whose position would no longer match.
        /// Errors, such as fewer than three columns, are ignored.
        /// </summary>
        private void VMwareControl_Resize(object sender, EventArgs e)
        {
            try
            {
                // Integer arithmetic truncates, so the three widths can add up to a pixel or two
                // less than the full width.
                treeListViewCtrl1.ListView.Columns[0].Width = treeListViewCtrl1.Width * 30 / 100;
                treeListViewCtrl1.ListView.Columns[1].Width = treeListViewCtrl1.Width * 50 / 100;
                treeListViewCtrl1.ListView.Columns[2].Width = treeListViewCtrl1.Width * 20 / 100;
                HideToolTipImage();
            }
            catch { }
        }

        /// <summary>
        /// Hides the custom CBT tooltip and stops its timer; called before most actions and from
        /// every dismiss event.
        /// </summary>
        private void HideToolTipImage()
        {
            try
            {
                picToolTipImage.Visible = lblToolTipMessage.Visible = false;
                timer1.Stop();
                timer1.Enabled = false;
            }
            catch { }
        }

        /// <summary>
        /// Shows the custom CBT tooltip: text with a link over "disabling CBT", drawn on a balloon
        /// image above the help icon. timer1 hides it after its 10000 ms interval. Clicking the
        /// image or the panel, resizing, or most other actions hide it sooner.
        /// </summary>
        private void pictCBTHelp_Click(object sender, EventArgs e)
        {
            try
            {
                string strMessage = "The CBT feature tracks disk sectors that have been modified\non the virtual disk and supports fast incremental backup.\n\nRead more for details on disabling CBT manually";
                lblToolTipMessage.Text = strMessage;
                // LinkArea takes a start index and length, so only the words "disabling CBT" act
                // as the link.
                int linkStart = strMessage.IndexOf("disabling CBT");
                lblToolTipMessage.LinkArea = new LinkArea(linkStart, "disabling CBT".Length);
                // The image's right part ends near the icon's centre and its bottom rests on the
                // icon's top. With icon (591,378), width 13 and image 353x135, it goes to
                // (264,244).
                picToolTipImage.Location = new Point(pictCBTHelp.Left + pictCBTHelp.Width / 2 - picToolTipImage.Width + 20, pictCBTHelp.Top - picToolTipImage.Height + 1);
                // Reparenting the label onto the image makes (5,25) relative to the balloon, so
                // the text moves with it.
                lblToolTipMessage.Parent = picToolTipImage;
                lblToolTipMessage.Location = new Point(5, 25);
                picToolTipImage.Visible = lblToolTipMessage.Visible = true;
                lblToolTipMessage.BringToFront();
                // timer1_Tick calls HideToolTipImage, which stops the timer, so the tooltip closes
                // once per display.
                timer1.Enabled = true;
                timer1.Start();
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Auto-dismiss for the CBT tooltip after the timer interval.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                HideToolTipImage();
            }
            catch { }
        }

        /// <summary>
        /// Opens the CBT help page with the default handler. The address comes from the CBTFAQLINK
        /// resource, falling back to a fixed address when it is empty; any error is ignored.
        /// </summary>
        private void lblToolTipMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The resource value takes priority, so the address can change without touching
                // this code.
                string strLink = ResourceDictionary.Resources.GetResource("CBTFAQLINK");
                if (string.IsNullOrEmpty(strLink))
                {
                    strLink = "https://www.backupvendor.example/vmware-faq#vmCBT";
                }
                Process.Start(strLink);
            }
            catch { }
        }

        /// <summary>
        /// Clicking empty space on the backup panel dismisses the CBT tooltip.
        /// </summary>
        private void pnlVMwareBackup_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                HideToolTipImage();
            }
            catch { }
        }

        /// <summary>
        /// Clicking the balloon image also dismisses it; the link label inside handles its own
        /// clicks.
        /// </summary>
        private void picToolTip_Click(object sender, EventArgs e)
        {
            try
            {
                HideToolTipImage();
            }
            catch { }
        }

        /// <summary>
        /// Shared Paint handler for both panels: a solid one-pixel border in the same grey around
        /// the sender's client area.
        /// </summary>
        private void pnlVMwareBackup_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The sender is cast to Panel; the designer attaches this handler only to the
                // backup and restore panels.
                ControlPaint.DrawBorder(e.Graphics, (sender as Panel).ClientRectangle, Color.FromArgb(159, 172, 184), ButtonBorderStyle.Solid);
            }
            catch { }
        }

        #region Field Declaration
        /// <summary>
        /// Win32 tree-view values used by HideCheckBox: the state flag for the mask and the
        /// state-image bits for stateMask.
        /// </summary>
        public const int TVIF_STATE = 0x8;
        public const int TVIS_STATEIMAGEMASK = 0xF000;
        /// <summary>
        /// Tree-view messages are numbered from this base; TVM_SETITEM is the base plus 63.
        /// </summary>
        public const int TV_FIRST = 0x1100;      // Treeview messages
        public const int TVM_SETITEM = TV_FIRST + 63;
        /// <summary>
        /// Backup mode selected by the radio handlers into BackupTypeValue.
        /// </summary>
        enum BackupType
        {
            OnlineBackup = 0,
            LocalBackup = 1,
            Both = 2
        }
        /// <summary>
        /// Must be set before Launch, which immediately uses its AppDataPath, ExePath and UserName.
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }
        public DateTime startTime = new DateTime();
        /// <summary>
        /// Set when a restore starts and cleared in RunWorkerCompleted; Launch uses it to rebuild
        /// the running restore's view.
        /// </summary>
        public bool IsRestoreInProgress { get; set; }
        /// <summary>
        /// Folder of the running restore, shown again by Launch if the control is reopened.
        /// </summary>
        public string strRestoreFolder { get; set; }
        public List<string> VirtualMachines { get; set; }
        public bool AnyOneRestoreFail { get; set; }
        /// <summary>
        /// LaunchSchedulerScreen is raised after a backup set is saved; StopServicePolling carries
        /// "1" when a service request is sent and "0" when a response arrives.
        /// </summary>
        public event AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;
        public event AdvancedBackup.RefreshScheduleHandler RefreshSchedulerScreen;
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;
        /// <summary>
        /// Created and wired in the constructor; RunWorkerAsync receives the list of checked disk
        /// entries.
        /// </summary>
        private BackgroundWorker bgVMwRestore;
        private string VMWareBkset;
        /// <summary>
        /// Host type from the login; it decides the tree shape and how SaveBackupSet walks the
        /// tree.
        /// </summary>
        private Util.VMwareHostType vmHostType;
        /// <summary>
        /// Null until Launch creates it, so handlers that run before Launch rely on their catch
        /// blocks or null checks.
        /// </summary>
        private Util objUtil;
        #endregion
        #region Network Path Login Credentials

        /// <summary>
        /// Static network credentials shared with the browse dialogs and the network-link handlers.
        /// btnResore_Click sends sUserEnteredUNC, strUsername1 and strPassword in its
        /// NetUseCommand, and strNewUNC is what CloseConnections later deletes.
        /// </summary>
        public static string serverName { get; set; }
        public static string strUsername1 { get; set; }
        public static string strPassword { get; set; }
        public static string sUserEnteredUNC { get; set; }
        public static string strNewUNC { get; set; }
        #endregion

        /// <summary>
        /// Lets the user enter a network backup destination. On OK the dialog's static values are
        /// copied into the shared fields, the new UNC is recorded for CloseConnections, and the
        /// server name goes into the path box.
        /// </summary>
        private void linkLabelEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                #region Verify Access to Network Drive
                // NetworkPathForBrowser exposes its result through static properties, read right
                // after the dialog closes.
                UserControls.NetworkPathForBrowser networkPath = new UserControls.NetworkPathForBrowser();
                if (networkPath.ShowDialog() == DialogResult.OK)
                {
                    strUsername1 = UserControls.NetworkPathForBrowser.strUsername;
                    strPassword = UserControls.NetworkPathForBrowser.strPassword;
                    serverName = UserControls.NetworkPathForBrowser.serverName;
                    sUserEnteredUNC = UserControls.NetworkPathForBrowser.sUserEnteredUNC;
                    strNewUNC = UserControls.NetworkPathForBrowser.strNewUNC;

                    // Recording the UNC here lets CloseConnections remove the connection later.
                    NewUNCList.Add(strNewUNC);
                    txtTempPathBkp.Text = serverName;
                }
                #endregion
            }
            catch (Exception ex)
            {
                UserControls.MessageBoxForm.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Assigns the network-path hint to the icon; it shows on hover from then on.
        /// </summary>
        private void pictVerifyNetworkBackup_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictVerifyNetworkBackup, "Enter NAS/Network UNC path (\"\\\\IP Address or Computer name\\dir\") \ndetails for backup location");
            }
            catch { }
        }

        /// <summary>
        /// Picks a network restore folder. It drops earlier connections, asks for UNC credentials
        /// and opens a NetworkView rooted at the entered UNC. A chosen folder that is not the
        /// backup folder but sits directly under it is replaced by its parent. The separators are
        /// set from viminfo.ini and the tree is rebuilt.
        /// </summary>
        private void linkLabelRestore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Earlier connections are closed first, so only the one made for this folder stays
                // open.
                CloseConnections();

                #region Verify Access to Network Drive
                UserControls.NetworkPathForBrowser networkPath = new UserControls.NetworkPathForBrowser();
                if (networkPath.ShowDialog() == DialogResult.OK)
                {
                    strUsername1 = UserControls.NetworkPathForBrowser.strUsername;
                    strPassword = UserControls.NetworkPathForBrowser.strPassword;
                    serverName = UserControls.NetworkPathForBrowser.serverName;
                    sUserEnteredUNC = UserControls.NetworkPathForBrowser.sUserEnteredUNC;
                    strNewUNC = UserControls.NetworkPathForBrowser.strNewUNC;
                    NewUNCList.Add(strNewUNC);

                    // Create new networkview control only after the login screen.
                    var networkView = new Backup.Controls.NetworkView(false, true, false);
                    // The network tree is drawn from the user-entered UNC, and NetworkView's
                    // statics are updated so it uses the newly created connection.
                    networkView.DrawNetworkTree(sUserEnteredUNC);
                    Backup.Controls.NetworkView.strNewUNC = strNewUNC;
                    Backup.Controls.NetworkView.strUserEnteredPath = sUserEnteredUNC;

                    networkView.TitleMessage = string.Format("Select the VMware backup folder '{0}' for restore operation", Constants.VMWARE_BKP_FOLDER);
                    // The mapping from the entered UNC to the created one is stored once;
                    // CloseConnections clears the map.
                    if (!Backup.Controls.NetworkView.allUNCPaths.ContainsKey(sUserEnteredUNC))
                    {
                        Backup.Controls.NetworkView.allUNCPaths.Add(sUserEnteredUNC, strNewUNC);
                    }

                    if (networkView.ShowDialog() == DialogResult.OK)
                    {
                        string dirPath = networkView.SelectedFolder;
                        try
                        {
                            // Accepts a selection one level inside the backup folder.
                            // "\\srv\share\<name>\sub" becomes "\\srv\share\<name>"; deeper
                            // selections are rejected with the instruction message.
                            if (!dirPath.Trim().EndsWith(IBIDVMWAREDATA))
                            {
                                string tempDir = dirPath.TrimEnd(new char[] { '\\' });
                                tempDir = tempDir.Substring(0, tempDir.LastIndexOf('\\'));
                                if (tempDir.Trim().EndsWith(IBIDVMWAREDATA))
                                {
                                    dirPath = tempDir;
                                }
                            }
                        }
                        catch { }
                        if (!dirPath.Trim().EndsWith(IBIDVMWAREDATA))
                        {
                            UserControls.MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_SEL_BKP_DIR"), IBIDVMWAREDATA));
                        }
                        else
                        {
                            // A selection not starting with "\\" has doubled backslashes collapsed
                            // to single ones before being shown.
                            if (!dirPath.StartsWith(@"\\"))
                            {
                                txtBackupDir.Text = dirPath.Replace(@"\\", @"\");
                            }
                            else
                            {
                                txtBackupDir.Text = dirPath;
                            }
                        }
                    }
                    networkView.Close();
                    networkView.Dispose();
                }
                else
                {
                    return;
                }
                #endregion
                // An empty folder box means nothing was accepted, and the tree is left as it was.
                if (string.IsNullOrEmpty(txtBackupDir.Text))
                {
                    return;
                }

                string newPower = string.Empty;
                // Same separator choice as btnBrowseVMWareDir_Click: "yes" keeps the defaults, and
                // anything else selects "#" and "--".
                objUtil.ReadUserProfile(txtBackupDir.Text.Trim(), "viminfo.ini", "New_power", "Backup", ref newPower);
                if (!string.IsNullOrEmpty(newPower))
                {
                    if (newPower.Trim().ToLower() == "yes")
                    {
                        SeparatorHash = Convert.ToChar(0x06).ToString();
                        SeparatorHypen = Convert.ToChar(0x09).ToString();
                    }
                    else
                    {
                        SeparatorHash = "#";
                        SeparatorHypen = "--";
                    }
                }
                else
                {
                    SeparatorHash = "#";
                    SeparatorHypen = "--";
                }
                FillRestoreTreeVcenter();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception occured in VMWareControl.linkLabelRestore_LinkClicked: " + ex.ToString());
            };
        }

        // VMware restore screen
        private void pictVerifyNetworkRestore_Click(object sender, EventArgs e)
        {
            // Assigns the restore-location hint to the icon; it shows on hover from then on.
            try
            {
                toolTip1.SetToolTip(pictVerifyNetworkRestore, "Enter NAS/Network UNC path (\"\\\\IP Address or Computer name\\dir\") \ndetails for restore location");
            }
            catch { }
        }
        #endregion
    }
}
