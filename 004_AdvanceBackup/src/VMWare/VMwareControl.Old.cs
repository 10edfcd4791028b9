/*
 * Lets the user pick VMware virtual machines to back up, and restores backed-up disks to an ESX
 * host or a vCenter. Launch creates objUtil and shows the login dialog. It keeps the login's
 * address, port, credentials, host type and version in fields that every later step reads. It then
 * either fills the backup tree and re-checks the VMs of the saved set, or resets the restore
 * panel. Saving writes the set's XML and a key=value data file, then raises LaunchSchedulerScreen.
 * For a restore, viminfo.ini is read into a tree, and a BackgroundWorker fetches VDDK through the
 * service, creates each VM with create_vm and uploads its disks with the vmdisk tool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using IDComponent.TCP;
using AdvanceBackup.VMware;
using System.IO;
using IDComponent.Utility;
using IDComponent.AppResource;
using IDComponent.Localization;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections;
using VmwareBackup;
using UserControls.Utility;
using System.ComponentModel;
using System.Drawing;


namespace AdvanceBackup.VMWare
{
    public partial class VMwareControl : UserControl
    {
        #region Constructors
        /// <summary>
        /// Reads the resource values that later serve as INI file and section names, wires the
        /// owner-drawn restore tree and the restore worker, then applies the online-backup layout.
        /// objUtil is still null here, so the SelectionRetain reached through
        /// rbOnlineBackup_CheckedChanged returns at once. Any exception is swallowed and leaves the
        /// remaining fields at their initial values.
        /// </summary>
        public VMwareControl()
        {
            InitializeComponent();
            try
            {
                IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
                ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
                IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
                IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
                // This is the name a restore source folder must end in. btnBrowseVMWareDir_Click
                // keeps asking until the last part of the chosen path equals it.
                IBIDVMWAREDATA = IDComponent.Utility.Constants.VMWARE_BKP_FOLDER;
                VMWareBkset = string.Empty;
                // Controls are re-rendered with localized text only when the chosen language is
                // not en-US.
                if (IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage != "en-US")
                {
                    UserControls.Utility.LocalizationUtility.RenderControls(this);

                }
                // Owner-drawn text lets tvVMwareRestore_DrawNode strip the check boxes from host,
                // datacenter and disk nodes, so only VM nodes show one.
                tvVMwareRestore.DrawMode = TreeViewDrawMode.OwnerDrawText;
                tvVMwareRestore.DrawNode += tvVMwareRestore_DrawNode;
                this.treeListViewCtrl1.TreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;

                // The restore runs on this worker so the window stays live.
                // bgVMwRestore_RunWorkerCompleted re-enables the browse and restore buttons
                // whichever way DoWork returns.
                bgVMwRestore = new BackgroundWorker();
                bgVMwRestore.DoWork += new DoWorkEventHandler(bgVMwRestore_DoWork);
                bgVMwRestore.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgVMwRestore_RunWorkerCompleted);
                // Called with null arguments only to apply the online layout when rbOnlineBkp
                // starts out checked.
                rbOnlineBackup_CheckedChanged(null, null);
            }
            catch
            {

            }
        }
        #endregion

        #region Constants
        /// <summary>
        /// These are Win32 tree-view values used by HideCheckBox. TVIF_STATE marks the state fields
        /// of TVITEM as valid. TVIS_STATEIMAGEMASK selects bits 12 to 15, which hold the state
        /// image (the check box). TVM_SETITEM is 0x1100 + 63 = 0x113F.
        /// </summary>
        public const int TVIF_STATE = 0x8;
        public const int TVIS_STATEIMAGEMASK = 0xF000;
        public const int TV_FIRST = 0x1100;
        public const int TVM_SETITEM = TV_FIRST + 63;

        #endregion

        #region Properties
        /// <summary>
        /// Must be set before Launch. Launch builds objUtil from AppDataPath and ExePath, and the
        /// INI and backup-set paths throughout are built from AppDataPath and UserName.
        /// </summary>
        public AppDetails ApplicationDetails { set; get; }


        /// <summary>
        /// Login details copied from VMwareLogin in Launch. SaveBackupSet stores them in the data
        /// file, and the restore passes them to create_vm and to the vmdisk tool.
        /// </summary>
        private string strLiginIP = string.Empty;
        private string strLoginPort = string.Empty;
        private string strLoginUserName = string.Empty;
        private string strLoginPassword = string.Empty;
        private string strVMVersion = string.Empty;
        /// <summary>
        /// Restore source folder, set from txtBackupDir in btnResore_Click. It is replaced by its
        /// UNC form when the folder is on a mapped network drive. The worker reads the backup.ini
        /// files under it.
        /// </summary>
        private string strVMBackupDir = string.Empty;

        private enum BackupType
        {
            OnlineBackup,
            LocalBackup,
            Both
        }

        /// <summary>
        /// Set by the radio button handlers to OnlineBackup or LocalBackup.
        /// </summary>
        private BackupType BackupTypeValue;


        private string VMWareBkset;
        private string IBIDVMWAREDATA;
        /// <summary>
        /// ESX or vCenter, as chosen at login. It decides the tree shape built in Launch, how
        /// SaveBackupSet walks the tree, and the LoginType written to the data file.
        /// </summary>
        private Util.VMwareHostType vmHostType;
        /// <summary>
        /// Created in Launch. SelectionRetain checks it for null; the other handlers assume Launch
        /// has run.
        /// </summary>
        private IDComponent.Utility.Util objUtil;
        private string IBWINIDRIVEINI = string.Empty;
        private string IBWINSERVERINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBCOMMON = string.Empty;
        /// <summary>
        /// Separators for the VM strings and the viminfo.ini values. Launch resets them to these
        /// values. btnBrowseVMWareDir_Click switches them to "#" and "--" unless viminfo.ini has
        /// Backup=yes under New_power, and that choice holds until the next Launch.
        /// </summary>
        private string SeparatorHash = '\x06'.ToString();
        private string SeparatorHypen = '\t'.ToString();

        private string sSessionlog = string.Empty;

        private Dictionary<string, List<string>> VMwDict = new Dictionary<string, List<string>>();
        /// <summary>
        /// Maps a datacenter name to the lines of its VMs, with the datacenter and one separator
        /// cut off. Rebuilt by FillVMBkpTreeListvCenter.
        /// </summary>
        private Dictionary<string, List<string>> VMwDictDataCenter = new Dictionary<string, List<string>>();
        /// <summary>
        /// Maps a host to its full VM lines within one datacenter. Cleared for each datacenter
        /// while the vCenter tree is built.
        /// </summary>
        private Dictionary<string, List<string>> VMwDictVCenter = new Dictionary<string, List<string>>();
        /// <summary>
        /// Maps a host to its parsed VM rows. UpdateDictionaryEsx clears it on each call that gets
        /// a list, so it holds one host at a time.
        /// </summary>
        private Dictionary<string, List<VMDetails>> VMwDictEsx = new Dictionary<string, List<VMDetails>>();
        /// <summary>
        /// Tree paths of the VMs in the saved backup set, as "datacenter\host\vm" with the outer
        /// backslashes trimmed. CheckRecursive checks exactly the nodes whose FullPath is listed
        /// here.
        /// </summary>
        private List<string> lstCheckedItems = new List<string>();

        /// <summary>
        /// One VM row. While the tree is built, strIP stays empty. SaveBackupSet takes datacenter,
        /// host and name from the checked node's FullPath, and vmx path and size from its Tag.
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
        /// Names of restored and failed VMs, used for the summary. Cleared at the start of each
        /// restore run, and filled by DoVMwareRestore and by the create_vm checks in
        /// bgVMwRestore_DoWork.
        /// </summary>
        private List<string> restoreVMSuccess = new List<string>();
        private List<string> restoreVMFailure = new List<string>();

        /// <summary>
        /// True from RunWorkerAsync in btnResore_Click until bgVMwRestore_RunWorkerCompleted.
        /// </summary>
        public bool IsRestoreInProgress { get; set; }

        /// <summary>
        /// Set false before each VDDK request. Set true by a successful TCP response, or by
        /// vddk.txt holding "true".
        /// </summary>
        public static bool bVDDKDownLoadSuccess { get; set; }

        /// <summary>
        /// Set by Instance_MessageReceived after the VDDK response has been handled; it ends the
        /// wait loop in bgVMwRestore_DoWork.
        /// </summary>
        private bool bVDDKDownloadRespReceived = false;
        #endregion

        #region Events and Delegates


        public event AdvancedBackup.RefreshScheduleHandler RefreshSchedulerScreen;

        /// <summary>
        /// Raised by btnScheduleNow_Click once the set has been saved.
        /// </summary>
        public event AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;

        /// <summary>
        /// Raised with "1" while waiting for the VDDK download and with "0" when a service response
        /// arrives. The polling requests of the login and drive-mapping dialogs are forwarded
        /// through it too.
        /// </summary>
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;

        /// <summary>
        /// Raised with false when the backup panel is shown.
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;

        /// <summary>
        /// Used by HideCheckBox to send TVM_SETITEM straight to the native tree view.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private extern static IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Layout of the Win32 TVITEM structure. HideCheckBox fills only mask, hItem, state and
        /// stateMask.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAsAttribute(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }
        #endregion

        #region Methods       

        /// <summary>
        /// Handles service messages for the VDDK download. It is raised off the UI thread, so it
        /// re-enters itself through Invoke, which blocks the caller until the UI thread has run it.
        /// Any AdvanceBackupResponse stops the host's polling with "0". A VDDK_DOWNLOAD response is
        /// handled and then flags bgVMwRestore_DoWork's wait loop to end. Other message types are
        /// ignored.
        /// </summary>
        private void Instance_MessageReceived(object sender, TCPMessage message)
        {
            //If this method or handler is called from non UI thread then invoke method , else not.
            if (this.InvokeRequired)
            {
                this.Invoke(new MessageReceivedEventHandler(Instance_MessageReceived), new object[] { sender, message });
            }
            else
            {
                if (message is AdvanceBackupResponse)
                {
                    //Receive response from service
                    // Stop Service responding
                    if (StopServicePolling != null)
                        StopServicePolling(this, new IDComponent.Utility.Util.StatusEventArgs("0"));

                    var response = message as AdvanceBackupResponse;
                    AdvanceCommands cmd = response.CommandType;
                    switch (cmd)
                    {
                        // For an agent deployment response nothing is done beyond stopping the
                        // polling.
                        case AdvanceCommands.DEPLOY_AGENT:
                            {
                                break;
                            }
                        case AdvanceCommands.VDDK_DOWNLOAD:
                            {
                                HandleVDDKDownloadResponse(response.IsSuccess, response.ErrorMessage);
                                // Set after the handler, so the success flag is already final when
                                // the wait loop ends.
                                bVDDKDownloadRespReceived = true;
                                break;
                            }

                    }
                }
            }
        }

        #region Handle VDDK Download Response

        /// <summary>
        /// On failure, shows the service's error and returns; the error is not shown when it is
        /// empty or contains the cancel-on-close text. On success, sets bVDDKDownLoadSuccess, waits
        /// 2 seconds on the UI thread and detaches from TCPClientWrapper. bgVMwRestore_DoWork also
        /// detaches the handler after its loop, whichever way the loop ends.
        /// </summary>
        private void HandleVDDKDownloadResponse(bool IsSuccess, string ErrorMessage)
        {
            try
            {
                objUtil.Write_Trace("VMWareControl: Received AdvanceBackupResponse for HandleVDDKDownloadResponse TCP message.");

                if (IsSuccess == false)
                {
                    if (!ErrorMessage.Contains("Operation Cancelled by User. Form was closed while operation was in progress.") && !string.IsNullOrEmpty(ErrorMessage))
                        UserControls.MessageBoxForm.Show(ErrorMessage);
                    return;
                }
                else
                {
                    bVDDKDownLoadSuccess = true;
                }

                Thread.Sleep(2000);
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }
        #endregion

        /// <summary>
        /// Shows the VMware login and, on OK, prepares the backup or restore panel. Returns false
        /// on a 32-bit OS, on a cancelled login or on an exception, and true otherwise. It has to
        /// run before the other handlers, because it creates objUtil and sets the login fields they
        /// read.
        /// </summary>
        public Boolean Launch(bool IsBackup, bool IsFromLocalBackup)
        {
            // Created first and outside the try, so the catch below can log through it.
            objUtil = new IDComponent.Utility.Util(this.ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);


            try
            {
                // VMware backup needs a 64-bit OS. On any other, the message is shown and Launch
                // returns false.
                if (Util.Is64BitOperatingSystem == false)
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_ALLOW_64_BIT"));
                    return false;
                }
                HideToolTipImage();
                // Reset to the new separators, because a restore folder chosen earlier may have
                // switched them to "#" and "--".
                SeparatorHash = '\x06'.ToString();
                SeparatorHypen = '\t'.ToString();
                VMwareLogin objVMwareLogin = new VMwareLogin();
                objVMwareLogin.ApplicationDetails = ApplicationDetails;
                objVMwareLogin.IsBackup = IsBackup;
                // Service polling requests from the login dialog are passed on to the host through
                // StopServicePolling.
                objVMwareLogin.StopServicePolling += new EventHandler<Util.StatusEventArgs>(LoginVMware_StopServicePolling);
                // VMwareVersion in the machine INI is cleared before the login.
                objUtil.WriteUserProfile(this.ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "VMwareVersion", string.Empty);

                if (objVMwareLogin.ShowDialog() == DialogResult.OK)
                {
                    List<string> VirtualMachines = new List<string>();
                    
                    // One string per VM. Its fields depend on the host type and are parsed by
                    // UpdateDictionaryEsx or FillVMBkpTreeListvCenter.
                    VirtualMachines = objVMwareLogin.VirtualMachines;

                    strLiginIP = objVMwareLogin.IPAddress;
                    strLoginPort = objVMwareLogin.Port;
                    strLoginUserName = objVMwareLogin.UserName;
                    strLoginPassword = objVMwareLogin.Password;
                    vmHostType = objVMwareLogin.HostType;
                    strVMVersion = objVMwareLogin.VMVersion;
                    // Lays the backup type controls out in a row: the help icon 4 px after the
                    // online radio, the local radio 105 px after that, then the encryption combo
                    // and its help icon, each 4 px apart.
                    pictOnlineBkpHelp.Left = rbOnlineBkp.Right + 4;
                    rbLocalBkp.Left = pictOnlineBkpHelp.Right + 105;
                    cmbLocalEncrypt.Left = rbLocalBkp.Right + 4;
                    pictLocalBkpHelp.Left = cmbLocalEncrypt.Right + 4;
                   // Index 1 gives the encrypted-path label and makes SaveBackupSet ask the user
                   // to confirm encryption for a local set. Index 0 gives the plain label.
                   cmbLocalEncrypt.SelectedIndex = 1;

                    // An ESX login yields one host node with its VMs. A vCenter login yields
                    // datacenter, host and VM levels.
                    if (vmHostType == Util.VMwareHostType.Esx)
                    {
                        objUtil.Write_Trace("VMware backup: Esx login - IP:" + strLiginIP + " Port:" + strLoginPort + " Esx Username:" + strLoginUserName);
                        UpdateDictionaryEsx(strLiginIP, VirtualMachines, Util.VMwareHostType.Esx);
                        FillVMBackupListTree();
                    }
                    else
                    {
                        objUtil.Write_Trace("VMware backup: vCenter login - IP:" + strLiginIP + " Port:" + strLoginPort + " vCenter Username:" + strLoginUserName);
                        FillVMBkpTreeListvCenter(VirtualMachines);
                    }
                    // Checking the radio runs rbOnlineBackup_CheckedChanged only if its state
                    // actually changes. SelectionRetain is therefore also called here, to re-check
                    // the VMs of the online set named "<VMWARE_BKPSET>(<login address>)".
                    rbOnlineBkp.Checked = true;
                    string strBkpset = string.Format("{0}({1})", Constants.VMWARE_BKPSET, this.strLiginIP);
                    SelectionRetain(strBkpset);
                }
                else
                    return false;

                objVMwareLogin.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(LoginVMware_StopServicePolling);

                // In both branches the tree and the controls below it are stacked the same way;
                // only the top of the tree differs.
                if (IsBackup)
                {
                    string sDBName = string.Empty;
                    // ACCTYPE and DATACENTER come from the server INI in the user's own folder
                    // under IBCOMMON.
                    objUtil.ReadUserProfile(this.ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref sDBName);
                    string strDatacenter = string.Empty;
                    objUtil.ReadUserProfile(this.ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref strDatacenter);
                    // For an IBWIN account or a privatecloud datacenter, the online/local option
                    // panel is hidden and the tree sits 35 px below the title. Otherwise the panel
                    // sits 12 px below the title and the tree 17 px below the panel. Below the
                    // tree come the CBT label at 20 px, then the path label (20 px), text box (17
                    // px) and browse button (13 px) under the CBT label, and the schedule button
                    // 19 px under the browse button.
                    if (sDBName == "IBWIN" || strDatacenter.ToLowerInvariant() == "privatecloud")
                    {
                        this.pnlBackupOptions.Hide();
                        treeListViewCtrl1.Top = lblVMwareBackup.Bottom + (35);
                        lblCBTMessage.Top = treeListViewCtrl1.Bottom + 20;
                        pictCBTHelp.Location = new Point(lblCBTMessage.Right + 5, lblCBTMessage.Top + 1);
                        lblLocalBkpPathVM.Top = lblCBTMessage.Bottom + 20;
                        txtTempPathBkp.Top = lblCBTMessage.Bottom + 17;
                        btnBkpBrowsePath.Top = lblCBTMessage.Bottom + 13;
                        btnScheduleNow.Top = btnBkpBrowsePath.Bottom + 19;

                    }
                    else
                    {
                        this.pnlBackupOptions.Show();
                        this.pnlBackupOptions.Top = lblVMwareBackup.Bottom + (12);
                        treeListViewCtrl1.Top = pnlBackupOptions.Bottom + (17);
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
                    // Tells the host to hide its version info while the backup panel is shown.
                    if (VersionInfoVisibleChanged != null)
                    {
                        VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                    }
                }
                else
                {
                    pnlVMwareBackup.Hide();
                    pnlVMwareRestore.Show();
                    pnlVMwareRestore.BringToFront();

                    // Fits the path box between the label and the browse button, with 5 px on each
                    // side.
                    txtBackupDir.Left = lblSelVMwareDir.Right + 5;
                    txtBackupDir.Width = btnBrowseVMwareDir.Left - txtBackupDir.Left - 5;

                    // Clears any earlier restore source and tree, so a new folder has to be
                    // chosen.
                    lblRestoreProgVMware.Hide();
                    this.txtBackupDir.Text = string.Empty;
                    this.tvVMwareRestore.Nodes.Clear();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in VMwareControls.Launch : " + ex.ToString());
                return false;
            }
            return true;
        }

        // converts KB, MB, GB to Bytes and Sums up the total size.
        private string GetProperSize(string strSize)
        {
            // Sums a list of sizes separated by SeparatorHash and returns the total formatted by
            // Util.FormatSizeWithCulture. Each size is a whole number, with optional thousands
            // commas and a KB, MB or GB suffix. Example: "1,024 KB" and "2 MB" give 1024×1024 +
            // 2×1024×1024 = 3,145,728 bytes. An item with any other suffix adds 0, and an empty
            // list gives 0. If an item does not parse, the catch logs it and that item's text,
            // with its suffix removed, is returned in place of a total.
            string strSizebytes = string.Empty;
            try
            {
                long lsize = 0;
                long lTotSize = 0;
                string[] sizeArr = strSize.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string size in sizeArr)
                {
                    lsize = 0;
                    // The commas are removed so that "1,024" parses. Convert.ToInt64 takes whole
                    // numbers only, so "1.5 GB" throws.
                    strSizebytes = size.Replace(",", string.Empty);
                    if (strSizebytes.EndsWith("KB"))
                    {
                        strSizebytes = strSizebytes.Replace("KB", string.Empty).Trim();
                        lsize = Convert.ToInt64(strSizebytes) * 1024;
                    }
                    else if (strSizebytes.EndsWith("MB"))
                    {
                        strSizebytes = strSizebytes.Replace("MB", string.Empty).Trim();
                        lsize = Convert.ToInt64(strSizebytes) * 1024 * 1024;
                    }
                    else if (strSizebytes.EndsWith("GB"))
                    {
                        strSizebytes = strSizebytes.Replace("GB", string.Empty).Trim();
                        // A GB is 1024³ bytes. The product is a long, so 500 GB gives
                        // 536,870,912,000 bytes without overflow.
                        lsize = Convert.ToInt64(strSizebytes) * 1024 * 1024 * 1024;
                    }
                    lTotSize = lTotSize + lsize;
                }
                strSizebytes = Util.FormatSizeWithCulture(lTotSize);
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
            return strSizebytes;
        }

        /// <summary>
        /// Parses the VM strings of one host into VMDetails and makes them the only entry of
        /// VMwDictEsx, under strIP. Each string is "&lt;fields&gt;\x08&lt;sizes&gt;". The fields
        /// are split by SeparatorHash: name and vmx path for ESX, or three values for vCenter, with
        /// the first going to strDataCentre. A null list returns at once and leaves the dictionary
        /// as it was.
        /// </summary>
        private void UpdateDictionaryEsx(string strIP, List<string> VirtualMachines, Util.VMwareHostType HostType)
        {
            try
            {
                if (VirtualMachines == null)
                    return;

                // Cleared first, so after the call the dictionary holds only strIP.
                VMwDictEsx.Clear();
                VMDetails VMFields;
                List<VMDetails> lstVMFields = new List<VMDetails>();
                string strVMSize = string.Empty;
                string[] vmdetails;

                foreach (string VM in VirtualMachines)
                {
                    vmdetails = VM.Trim().Split(new char[] { '\x08' }, StringSplitOptions.RemoveEmptyEntries);
                    // The size part is optional; GetProperSize turns it into one formatted total.
                    if (vmdetails.Length > 1)
                        strVMSize = GetProperSize(vmdetails[1].Trim());
                    string[] arrVM = vmdetails[0].Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);
                    // A string with too few fields throws in this block. The catch shows the
                    // message and logs it, and VMwDictEsx stays empty because the Add below is
                    // never reached.
                    if (HostType == Util.VMwareHostType.Esx)
                    {
                        VMFields.strDataCentre = string.Empty;
                        VMFields.strVMName = arrVM[0];
                        VMFields.strVMXPath = arrVM[1];
                    }
                    else
                    {
                        // The strings FillVMBkpTreeListvCenter passes still begin with the host,
                        // since the datacenter was already cut off, so strDataCentre receives the
                        // host here. SaveBackupSet later takes the real values from the tree path.
                        VMFields.strDataCentre = arrVM[0];
                        VMFields.strVMName = arrVM[1];
                        VMFields.strVMXPath = arrVM[2];
                    }

                    VMFields.strVMSize = strVMSize;
                    VMFields.strIP = string.Empty;
                    lstVMFields.Add(VMFields);
                    if (HostType == Util.VMwareHostType.Esx)
                        objUtil.Write_Trace("Esx output: " + VM);
                }

                // Added only after the loop, so a throw on any one string leaves nothing for this
                // host.
                VMwDictEsx.Add(strIP, lstVMFields);

            }
            catch (Exception ex)
            {
                UserControls.MessageBoxForm.Show(ex.Message.ToString());
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }
        /// <summary>
        /// Builds the ESX backup tree from VMwDictEsx: a host root with one child per VM. The VMs
        /// go under Nodes[0], the first root, which is that host because UpdateDictionaryEsx leaves
        /// a single key.
        /// </summary>
        private void FillVMBackupListTree()
        {
            try
            {
                objUtil.Write_Trace("Entered VMwareControl.FillVMBackupListTree.");
                treeListViewCtrl1.TreeView.Nodes.Clear();
                foreach (KeyValuePair<string, List<VMDetails>> keyValPair in VMwDictEsx)
                {
                    TreeNode tn;
                    tn = new TreeNode(keyValPair.Key);
                    // Every node gets a two-string Tag. On VM nodes it holds the vmx path and the
                    // size, which SaveBackupSet reads back.
                    tn.Tag = new[] { string.Empty, string.Empty };
                    this.treeListViewCtrl1.TreeView.Nodes.Add(tn);
                    foreach (VMDetails VM in keyValPair.Value)
                    {
                        tn = new TreeNode(VM.strVMName);
                        tn.Tag = new[] { VM.strVMXPath, VM.strVMSize };
                        this.treeListViewCtrl1.TreeView.Nodes[0].Nodes.Add(tn);
                    }
                }
            }
            catch (Exception ex)
            {
                UserControls.MessageBoxForm.Show(ex.Message.ToString());
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
            objUtil.Write_Trace("Return from VMwareControl.FillVMBackupListTree.");
        }

        /// <summary>
        /// Builds the datacenter &gt; host &gt; VM backup tree from vCenter strings of the form
        /// "&lt;datacenter&gt;&lt;sep&gt;&lt;host&gt;&lt;sep&gt;&lt;name&gt;&lt;sep&gt;&lt;vmx&gt;\x08&lt;sizes&gt;".
        /// Pass one groups the lines by datacenter, with the datacenter cut off. Pass two works per
        /// datacenter: it groups the lines by host, adds a host node, parses that host's lines with
        /// UpdateDictionaryEsx and adds its VMs. Example with # as the separator:
        /// "DC1#hostA#web#..." and "DC1#hostA#db#..." give DC1 &gt; hostA &gt; web, db. An error on
        /// one line is logged and that line is skipped.
        /// </summary>
        private void FillVMBkpTreeListvCenter(List<string> VirtualMachines)
        {
            try
            {
                objUtil.Write_Trace("Entered VMwareControl.FillVMBkpTreeListvCenter.");
                List<string> lstDatacenter = new List<string>();
                List<string> lstIP = new List<string>();
                string strDatacenter = string.Empty, strIP = string.Empty, strVM = string.Empty;
                VMwDictDataCenter.Clear();

                treeListViewCtrl1.TreeView.Nodes.Clear();
                foreach (String VM24 in VirtualMachines)
                {
                    strDatacenter = VM24.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries)[0];
                    try
                    {
                        // lstIP is cleared and then replaced by the list already stored for this
                        // datacenter, if there is one. The key is removed and a fresh copy holding
                        // the new line is stored back, so each datacenter keys one growing list.
                        lstIP.Clear();
                        if (VMwDictDataCenter.ContainsKey(strDatacenter))
                        {
                            lstIP = VMwDictDataCenter[strDatacenter];
                            VMwDictDataCenter.Remove(strDatacenter);
                            lstDatacenter.Remove(strDatacenter);
                        }
                        // Cuts off the datacenter and the single separator character after it.
                        // This relies on SeparatorHash being one character long, as Launch sets
                        // it.
                        strVM = VM24.Substring(strDatacenter.Length + 1).Trim();
                        // A line with nothing after the datacenter still creates that datacenter,
                        // with no VM entry.
                        if (!string.IsNullOrEmpty(strVM))
                            lstIP.Add(strVM);
                        VMwDictDataCenter.Add(strDatacenter, new List<string>(lstIP.ToArray()));
                        lstDatacenter.Add(strDatacenter);
                        objUtil.Write_Trace("vCenter output: " + VM24);
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in VMwareControl.FillVMBkpTreeListvCenter 1: " + ex.Message.ToString());
                    }
                }
                int iRootCounter = 0, iCounterSec = 0;
                foreach (KeyValuePair<string, List<string>> keyValuePair in VMwDictDataCenter)
                {
                    TreeNode tn;
                    // The root text is taken from lstDatacenter at the same position as the
                    // dictionary entry.
                    tn = new TreeNode(lstDatacenter[iRootCounter]);
                    tn.Tag = new[] { string.Empty, string.Empty };
                    this.treeListViewCtrl1.TreeView.Nodes.Add(tn);
                    VMwDictVCenter.Clear();
                    foreach (string IP in keyValuePair.Value)
                    {
                        // The host is the first field of the remaining line. The whole line, host
                        // included, is kept for UpdateDictionaryEsx.
                        strIP = IP.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries)[0];
                        try
                        {
                            lstIP.Clear();
                            if (VMwDictVCenter.ContainsKey(strIP))
                            {
                                lstIP = VMwDictVCenter[strIP];
                                VMwDictVCenter.Remove(strIP);
                                lstDatacenter.Remove(strIP);
                            }
                            lstIP.Add(IP);
                            VMwDictVCenter.Add(strIP, new List<string>(lstIP.ToArray()));
                        }
                        catch (Exception ex)
                        {
                            objUtil.Write_Trace("Error in VMwareControl.FillVMBkpTreeListvCenter 2: " + ex.Message.ToString());
                        }
                    }

                    iCounterSec = 0;
                    foreach (KeyValuePair<string, List<string>> keyValPairIP in VMwDictVCenter)
                    {
                        tn = new TreeNode(keyValPairIP.Key);
                        tn.Tag = new[] { string.Empty, string.Empty };
                        // The host node goes under the current datacenter root; iCounterSec
                        // indexes it so that its VMs can be added below.
                        this.treeListViewCtrl1.TreeView.Nodes[iRootCounter].Nodes.Add(tn);
                        List<string> VMs = new List<string>();
                        VMs = keyValPairIP.Value;
                        // Replaces VMwDictEsx with this host's VMs only, so the loop below adds
                        // nothing from other hosts.
                        UpdateDictionaryEsx(keyValPairIP.Key, VMs, Util.VMwareHostType.VCenter);
                        try
                        {
                            foreach (KeyValuePair<string, List<VMDetails>> keyValuePairEsx in VMwDictEsx)
                            {
                                foreach (VMDetails VM in keyValuePairEsx.Value)
                                {
                                    tn = new TreeNode(VM.strVMName);
                                    tn.Tag = new[] { VM.strVMXPath, VM.strVMSize };
                                    this.treeListViewCtrl1.TreeView.Nodes[iRootCounter].Nodes[iCounterSec].Nodes.Add(tn);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            objUtil.Write_Trace("Error in VMwareControl.FillVMBkpTreeListvCenter 3: " + ex.Message.ToString());
                        }
                        iCounterSec += 1;
                    }
                    iRootCounter += 1;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in VMwareControl.FillVMBkpTreeListvCenter: " + ex.Message.ToString());
            }
            objUtil.Write_Trace("Returned from VMwareControl.FillVMBkpTreeListvCenter.");
        }

        /// <summary>
        /// Builds the restore tree of an ESX backup from viminfo.ini in the chosen folder. The
        /// [vmbackup] key ipaddr lists hosts, section &lt;host&gt; key backupvm lists VMs, and
        /// section &lt;host&gt;&lt;sep&gt;&lt;vm&gt; key vmdk lists disk paths, each joined by
        /// SeparatorHash. A VM is shown only if the folder "&lt;dir&gt;\&lt;host&gt; &lt;vm&gt;"
        /// exists. A disk is shown only if the file named by the text after the last '/' of its
        /// path is in that folder. Example: host hostA, VM web and disk "[ds1] web/web.vmdk" need
        /// "&lt;dir&gt;\hostA web\web.vmdk" and give the node path "hostA\web\[ds1] web/web.vmdk".
        /// </summary>
        private void FillRestoreTreeEsx()
        {
            string VMBkpLoc = this.txtBackupDir.Text.Trim();
            string IP = string.Empty;
            string filename = string.Empty;
            // The arrays start as one empty string, so the loops still run, on an empty value,
            // when a key is missing; empty host entries are skipped below.
            string[] IPs = { string.Empty };
            string[] VMs = { string.Empty };
            string[] vmdks = { string.Empty };

            try
            {
                this.tvVMwareRestore.Nodes.Clear();
                // Without viminfo.ini the tree stays empty and the missing path is shown.
                if (!(File.Exists(VMBkpLoc + "\\viminfo.ini")))
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_VIMINFO_FOT_FOUND") + VMBkpLoc + "\\viminfo.ini");
                    return;
                }

                objUtil.ReadUserProfile(VMBkpLoc, "viminfo.ini", "vmbackup", "ipaddr", ref IP);
                if (!string.IsNullOrEmpty(IP))
                    IPs = IP.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string strIP in IPs)
                {
                    if (string.IsNullOrEmpty(strIP.Trim()))
                        continue;
                    // The node keys ipaddr, backupvm and vmdk control check box drawing in
                    // tvVMwareRestore_DrawNode and become the "key=" prefix in GetCheckedNodes.
                    // btnResore_Click keeps only the "vmdk=" lines.
                    TreeNode ip = this.tvVMwareRestore.Nodes.Add("ipaddr", strIP);
                    IP = string.Empty;
                    objUtil.ReadUserProfile(VMBkpLoc, "viminfo.ini", strIP, "backupvm", ref IP);
                    if (!string.IsNullOrEmpty(IP))
                        VMs = IP.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string strVMName in VMs)
                    {
                        if (!(Directory.Exists(VMBkpLoc + "\\" + strIP + " " + strVMName)))
                            continue;

                        TreeNode vm = ip.Nodes.Add("backupvm", strVMName);

                        IP = string.Empty;
                        objUtil.ReadUserProfile(VMBkpLoc, "viminfo.ini", strIP + SeparatorHash + strVMName, "vmdk", ref IP);
                        if (!string.IsNullOrEmpty(IP))
                            vmdks = IP.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string strvmdk in vmdks)
                        {
                            filename = strvmdk.Substring(strvmdk.LastIndexOf("/") + 1);
                            if (!(File.Exists(VMBkpLoc + "\\" + strIP + " " + strVMName + "\\" + filename)))
                                continue;
                            vm.Nodes.Add("vmdk", strvmdk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }

        }

        /// <summary>
        /// Builds the restore tree of a vCenter backup. Each entry of [vmbackup] ipaddr is either
        /// "&lt;datacenter&gt;&lt;SeparatorHypen&gt;&lt;host&gt;" or a bare host. Datacenter
        /// entries give datacenter &gt; host &gt; VM &gt; disk, with VM folders
        /// "&lt;dir&gt;\&lt;datacenter&gt;\&lt;host&gt; &lt;vm&gt;". Bare hosts are added
        /// afterwards as top-level host nodes, with ESX-style folders "&lt;dir&gt;\&lt;host&gt;
        /// &lt;vm&gt;". Example with "#" and "--": "DC1--hostA#hostB" gives DC1 &gt; hostA plus a
        /// separate hostB root. VMs and disks are shown only when their folder or file exists.
        /// </summary>
        private void FillRestoreTreeVcenter()
        {
            string VMBkpLoc = this.txtBackupDir.Text.Trim();
            string IP = string.Empty;
            string filename = string.Empty;
            string strIP = string.Empty;
            string[] IPsall = { string.Empty };
            string[] VMs = { string.Empty };
            string[] vmdks = { string.Empty };
            List<string> lstDatacenters = new List<string>();
            try
            {
                this.tvVMwareRestore.Nodes.Clear();
                if (!(File.Exists(VMBkpLoc + "\\viminfo.ini")))
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_VIMINFO_FOT_FOUND") + VMBkpLoc + "\\viminfo.ini");
                    return;
                }

                objUtil.ReadUserProfile(VMBkpLoc, "viminfo.ini", "vmbackup", "ipaddr", ref IP);
                if (!string.IsNullOrEmpty(IP))
                    IPsall = IP.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string strIPwithDC in IPsall)
                {
                    // The distinct datacenters are the text before the last SeparatorHypen, kept
                    // in first-seen order.
                    if (strIPwithDC.Contains(SeparatorHypen))
                    {
                        strIP = strIPwithDC.Substring(0, strIPwithDC.LastIndexOf(SeparatorHypen));
                        if (!(lstDatacenters.Contains(strIP)))
                            lstDatacenters.Add(strIP);
                    }
                }

                foreach (string strDC in lstDatacenters)
                {
                    TreeNode datacenter = this.tvVMwareRestore.Nodes.Add("datacentre", strDC);
                    foreach (string strIPwithDC in IPsall)
                    {
                        // The entries that belong to this datacenter are found by prefix.
                        if (strIPwithDC.StartsWith(strDC))
                        {
                            // Util.StringEndFolder gives the host name shown; '-' is trimmed from
                            // both of its ends.
                            strIP = IDComponent.Utility.Util.StringEndFolder(strIPwithDC, SeparatorHypen).Trim(new char[] { '-' });
                            TreeNode ip = datacenter.Nodes.Add("ipaddr", strIP);

                            IP = string.Empty;
                            // backupvm is read from the section named by the whole entry,
                            // datacenter included.
                            objUtil.ReadUserProfile(VMBkpLoc, "viminfo.ini", strIPwithDC, "backupvm", ref IP);
                            if (!string.IsNullOrEmpty(IP))
                                VMs = IP.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);

                            foreach (string strVMName in VMs)
                            {
                                // The entry's separator becomes a folder level: "DC1--hostA" with
                                // VM web is looked for as "<dir>\DC1\hostA web".
                                if (!(Directory.Exists(VMBkpLoc + "\\" + strIPwithDC.Replace(SeparatorHypen, "\\") + " " + strVMName)))
                                    continue;

                                TreeNode vm = ip.Nodes.Add("backupvm", strVMName);

                                IP = string.Empty;
                                objUtil.ReadUserProfile(VMBkpLoc, "viminfo.ini", strIPwithDC + SeparatorHash + strVMName, "vmdk", ref IP);
                                if (!string.IsNullOrEmpty(IP))
                                    vmdks = IP.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string strvmdk in vmdks)
                                {
                                    filename = strvmdk.Substring(strvmdk.LastIndexOf("/") + 1);
                                    if (!(File.Exists(VMBkpLoc + "\\" + strDC + "\\" + ip.Text + " " + strVMName + "\\" + filename)))
                                        continue;
                                    vm.Nodes.Add("vmdk", strvmdk);
                                }
                            }
                        }
                    }
                }

                #region Restore the Esx part with VCenter
                // Second pass: entries without SeparatorHypen are hosts outside any datacenter,
                // each listed once.
                lstDatacenters.Clear();
                foreach (string strIPwithoutDC in IPsall)
                {
                    if (!strIPwithoutDC.Contains(SeparatorHypen) && !(lstDatacenters.Contains(strIPwithoutDC)))
                        lstDatacenters.Add(strIPwithoutDC);
                }

                foreach (string strIPwithoutDC in lstDatacenters)
                {
                    if (string.IsNullOrEmpty(strIPwithoutDC.Trim()))
                        continue;

                    TreeNode ip = this.tvVMwareRestore.Nodes.Add("ipaddr", strIPwithoutDC);

                    IP = string.Empty;
                    objUtil.ReadUserProfile(VMBkpLoc, "viminfo.ini", strIPwithoutDC, "backupvm", ref IP);
                    if (!string.IsNullOrEmpty(IP))
                        VMs = IP.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string strVMName in VMs)
                    {
                        if (!(Directory.Exists(VMBkpLoc + "\\" + strIPwithoutDC + " " + strVMName)))
                            continue;

                        TreeNode vm = ip.Nodes.Add("backupvm", strVMName);

                        IP = string.Empty;
                        objUtil.ReadUserProfile(VMBkpLoc, "viminfo.ini", strIPwithoutDC + SeparatorHash + strVMName, "vmdk", ref IP);
                        if (!string.IsNullOrEmpty(IP))
                            vmdks = IP.Trim().Split(new string[] { SeparatorHash }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string strvmdk in vmdks)
                        {
                            filename = strvmdk.Substring(strvmdk.LastIndexOf("/") + 1);
                            if (!(File.Exists(VMBkpLoc + "\\" + strIPwithoutDC + " " + strVMName + "\\" + filename)))
                                continue;
                            vm.Nodes.Add("vmdk", strvmdk);
                        }
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in VMwareControl.FillVMwareRestoreTree: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Lets the user pick the backup destination. The folder dialog is shown again until the
        /// chosen folder is on a drive that is not FAT32 and ChkforWriteAccess_Folder passes; an
        /// empty choice also repeats it. Cancel returns at once and leaves txtTempPathBkp
        /// unchanged. The finally disposes the dialog still open on that path or after an
        /// exception.
        /// </summary>
        private void btnBrowsePath_Click(object sender, EventArgs e)
        {
            UserControls.LocalFolderBrowseDialogForAdvanced objFBD = null;
            try
            {
                HideToolTipImage();

                string TempDir = string.Empty;
                Boolean bAuthStatus = false;
                do
                {
                    objFBD = new UserControls.LocalFolderBrowseDialogForAdvanced();
                    objFBD.IncludeNetworkDrive = true;
                    objFBD.Caption = LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");
                    if (objFBD.ShowDialog() == DialogResult.OK)
                    {
                        TempDir = objFBD.SelectedFolder;
                        if (!string.IsNullOrEmpty(TempDir))
                        {
                            string strFormat = objUtil.GetDriveFormat(TempDir);
                            if (strFormat.ToLowerInvariant() == "fat32")
                            {
                                // The message names the drive by the first character of the path.
                                UserControls.MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizationString("VMWARE_BKP_DEST_DRIVE_FAT32"), TempDir[0].ToString()), ELMERAIDRIVE);
                                bAuthStatus = false;
                            }
                            else
                            {
                                bAuthStatus = objUtil.ChkforWriteAccess_Folder(TempDir);
                                if (!bAuthStatus)
                                {
                                    UserControls.MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), TempDir), string.Empty, UserControls.MessageBoxFormButtons.OK);
                                }
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                    // Each dialog is disposed before the next pass creates a new one.
                    objFBD.Close();
                    objFBD.Dispose();
                    objFBD = null;
                } while (!bAuthStatus);

                this.txtTempPathBkp.Text = TempDir;

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
            finally
            {
                if (objFBD != null)
                {
                    objFBD.Close();
                    objFBD.Dispose();
                    objFBD = null;
                }
            }
        }
        /// <summary>
        /// Picks the restore source, which must be a folder whose last path part equals
        /// IBIDVMWAREDATA. It then chooses the separators and the tree layout from the viminfo.ini
        /// inside that folder. Cancel returns and keeps the previous folder and tree.
        /// </summary>
        private void btnBrowseVMWareDir_Click(object sender, EventArgs e)
        {
            UserControls.LocalFolderBrowseDialogForAdvanced objFBD = null;
            try
            {
                string VMBkpLoc = string.Empty;
                do
                {
                    objFBD = new UserControls.LocalFolderBrowseDialogForAdvanced();
                    objFBD.IncludeNetworkDrive = true;
                    objFBD.Caption = string.Format(LocalizationUtility.GetLocalizationString("VMWARE_SEL_BKP_DIR"), IBIDVMWAREDATA);
                    if (objFBD.ShowDialog() == DialogResult.OK)
                    {
                        VMBkpLoc = objFBD.SelectedFolder;
                        // The message explains the rule, but the loop condition below decides
                        // whether to ask again. "E:\x\<IBIDVMWAREDATA>" ends the loop; "E:\x" or
                        // an empty choice repeats it.
                        if (!VMBkpLoc.Trim().EndsWith(IBIDVMWAREDATA))
                        {
                            UserControls.MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizationString("VMWARE_SEL_BKP_DIR"), IBIDVMWAREDATA));
                        }
                    }
                    else
                    {
                        return;
                    }
                    objFBD.Close();
                    objFBD.Dispose();
                    objFBD = null;
                } while (VMBkpLoc.Substring(VMBkpLoc.LastIndexOf("\\") + 1) != IBIDVMWAREDATA);
                this.txtBackupDir.Text = VMBkpLoc;
                string strReadValue = string.Empty;
                // Backup=yes under [New_power] selects the separators Launch sets. Any other
                // value, or none, selects "#" and "--". Every fill and parse step after this uses
                // that choice until the next Launch.
                objUtil.ReadUserProfile(txtBackupDir.Text.Trim(), "viminfo.ini", "New_power", "Backup", ref strReadValue);
                if (!string.IsNullOrEmpty(strReadValue))
                {
                    if (strReadValue.Trim().ToLower() == "yes")
                    {
                        SeparatorHash = '\x06'.ToString();
                        SeparatorHypen = '\t'.ToString();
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
                strReadValue = string.Empty;
                // An ipaddr value holding SeparatorHypen means it has datacenter entries, so the
                // vCenter layout is used; otherwise the ESX layout is used. With no ipaddr value
                // the tree is not refilled.
                objUtil.ReadUserProfile(txtBackupDir.Text.Trim(), "viminfo.ini", "vmbackup", "ipaddr", ref strReadValue);
                if (!string.IsNullOrEmpty(strReadValue))
                {
                    if (strReadValue.Trim().Contains(SeparatorHypen))
                        FillRestoreTreeVcenter();
                    else
                        FillRestoreTreeEsx();
                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
            finally
            {
                if (objFBD != null)
                {
                    objFBD.Close();
                    objFBD.Dispose();
                    objFBD = null;
                }
            }
        }
        /// <summary>
        /// Validates the destination, collects the checked VMs and writes the backup set. It writes
        /// the set's XML through WriteBackupSetXML, then "&lt;set file&gt;_bkpdata.txt" in UTF-16
        /// in AppDataPath\IBCOMMON\&lt;user&gt;\. That file holds the server, port, user, encrypted
        /// password, backup path, login type, the VM lines and VMVersion. On each failed check or
        /// write it shows why and returns false; an exception also returns false.
        /// </summary>
        private bool SaveBackupSet()
        {
            try
            {
                string vmname;
                List<VMDetails> lstVMFields = new List<VMDetails>();
                VMDetails vmfields;
                // An empty path, a drive that is not ready, or a mapped drive whose details dialog
                // is not confirmed stops the save.
                if (string.IsNullOrEmpty(this.txtTempPathBkp.Text.Trim()))
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("MSG_VMW_SEL_TMP_PATH"));
                    return false;
                }
                else if (!Util.IsDriveReady(this.txtTempPathBkp.Text))
                {
                    // The message shows the first three characters, the drive root such as "D:\".
                    // A shorter path throws, and the catch returns false.
                    UserControls.MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), this.txtTempPathBkp.Text.ToString().Substring(0, 3)), ELMERAIDRIVE);
                    return false;
                }
                else
                {
                    string mapDriveName = this.txtTempPathBkp.Text.Trim();
                    string driveLetterToChk = mapDriveName[0].ToString();
                    System.IO.DriveInfo drvInfo = new System.IO.DriveInfo(driveLetterToChk);


                    // For a mapped network drive, the UNC path of the letter is looked up and
                    // DiskImageMapDetails is shown, with its polling requests forwarded. Any
                    // result other than OK cancels the save.
                    if (drvInfo.DriveType == System.IO.DriveType.Network)
                    {
                        //Get the UNC Path Start
                        string strUNCPath = objUtil.LetterToUNCPath(driveLetterToChk);

                        if (string.IsNullOrEmpty(strUNCPath.Trim()))
                        {
                            UserControls.MessageBoxForm.Show("Unable to get the UNC path for destination drive: " + driveLetterToChk);
                            return false;
                        }

                        UserControls.DiskImageMapDetails objProgress = new UserControls.DiskImageMapDetails(driveLetterToChk, strUNCPath);
                        objProgress.StopServicePolling += new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                        DialogResult dRes = objProgress.ShowDialog();
                        objProgress.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);

                        if (dRes != DialogResult.OK)
                        {
                            return false;
                        }

                    }


                    string strVMwareLogin = string.Empty;

                    if (this.vmHostType == Util.VMwareHostType.Esx)
                    {
                        try
                        {
                            strVMwareLogin = "esx";
                            // ESX: only the children of the first root are VMs. A checked node's
                            // FullPath "host\vm" gives the host and the name, and its Tag gives
                            // the vmx path and the size. A node whose data cannot be read is
                            // skipped.
                            foreach (TreeNode VirtualMachines in this.treeListViewCtrl1.TreeView.Nodes[0].Nodes)
                            {
                                if (VirtualMachines.Checked)
                                {
                                    try
                                    {
                                        string[] strVM = VirtualMachines.FullPath.Trim().Split(new char[] { '\\' });
                                        vmfields.strDataCentre = string.Empty;
                                        vmfields.strIP = strVM[0];
                                        vmfields.strVMName = strVM[1];
                                        Array arrTag = (Array)VirtualMachines.Tag;
                                        vmfields.strVMXPath = (string)arrTag.GetValue(0);
                                        vmfields.strVMSize = (string)arrTag.GetValue(1);
                                        lstVMFields.Add(vmfields);
                                        Application.DoEvents();
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (this.vmHostType == Util.VMwareHostType.VCenter)
                    {
                        try
                        {
                            strVMwareLogin = "vcenter";
                            // vCenter: the VMs are on the third level, and FullPath
                            // "datacenter\host\vm" gives the three names.
                            for (int i = 0; i < this.treeListViewCtrl1.TreeView.Nodes.Count; i++)
                            {
                                foreach (TreeNode IP in this.treeListViewCtrl1.TreeView.Nodes[i].Nodes)
                                {
                                    foreach (TreeNode VirtualMachines in IP.Nodes)
                                    {
                                        if (VirtualMachines.Checked)
                                        {
                                            try
                                            {
                                                string[] strVM = VirtualMachines.FullPath.Trim().Split(new char[] { '\\' });
                                                vmfields.strDataCentre = strVM[0];
                                                vmfields.strIP = strVM[1];
                                                vmfields.strVMName = strVM[2];
                                                Array arrTag = (Array)VirtualMachines.Tag;
                                                vmfields.strVMXPath = (string)arrTag.GetValue(0);
                                                vmfields.strVMSize = (string)arrTag.GetValue(1);
                                                lstVMFields.Add(vmfields);
                                                Application.DoEvents();
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            UserControls.MessageBoxForm.Show(ex.Message.ToString());
                        }
                    }
                    // With no checked VM, nothing is written.
                    if (lstVMFields.Count <= 0)
                    {
                        UserControls.MessageBoxForm.Show("Select the virtual machines for backup operation.");
                        return false;
                    }

                    List<String> lstVMDetails = new List<string>();
                    int vmcounter = 0;
                    // Example for two VMs: "vmcount=2", then "vm1_datacentre=", "vm1_ip=hostA",
                    // "vm1_name=web", "vm1_vmxpath=...", "vm1_size=...", and the same five lines
                    // for vm2. VMs are numbered from 1 in tree order.
                    lstVMDetails.Add("vmcount=" + lstVMFields.Count.ToString());
                    foreach (VMDetails vmdetails in lstVMFields)
                    {
                        vmcounter++;
                        vmname = string.Format("vm{0}", vmcounter.ToString() + "_datacentre=" + vmdetails.strDataCentre);
                        lstVMDetails.Add(vmname);
                        vmname = string.Format("vm{0}", vmcounter.ToString() + "_ip=" + vmdetails.strIP);
                        lstVMDetails.Add(vmname);
                        vmname = string.Format("vm{0}", vmcounter.ToString() + "_name=" + vmdetails.strVMName);
                        lstVMDetails.Add(vmname);
                        vmname = string.Format("vm{0}", vmcounter.ToString() + "_vmxpath=" + vmdetails.strVMXPath);
                        lstVMDetails.Add(vmname);
                        vmname = string.Format("vm{0}", vmcounter.ToString() + "_size=" + vmdetails.strVMSize);
                        lstVMDetails.Add(vmname);
                    }
                    //local part
                    string strUserName = string.Format("{0}({1})", Constants.VMWARE_BKPSET, this.strLiginIP);

                    // A local backup adds "[Local]" to the set name "<VMWARE_BKPSET>(<login
                    // address>)". btnScheduleNow_Click and rbLocalBackup_CheckedChanged build the
                    // same name, so the saved set is found again.
                    if (rbLocalBkp.Checked)
                    {
                        if (this.cmbLocalEncrypt.SelectedIndex == 1)
                        {
                            // With index 1 the user has to confirm encryption, and answering No
                            // abandons the whole save.
                            if (UserControls.MessageBoxForm.Show("Would you like to encrypt the local backup data?", UserControls.MessageBoxFormButtons.YesNo) == DialogResult.No)
                                return false;
                        }

                        strUserName = strUserName + "[Local]";
                        // The combo index is kept as VMwareLocalEnc in the machine INI.
                        objUtil.WriteUserProfile(this.ApplicationDetails.AppDataPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "VMwareLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                    }

                    // The data file is written only after the XML has succeeded. Either failure
                    // shows its message and returns false.
                    if (objUtil.WriteBackupSetXML(strUserName, this.ApplicationDetails.UserName, BackupSetType.VMware))
                    {
                        string strServerInfo = string.Format("Server={0}", this.strLiginIP);
                        strServerInfo = string.Format("{0}\r\n{1}", strServerInfo, "Port=" + this.strLoginPort);
                        strServerInfo = string.Format("{0}\r\n{1}", strServerInfo, "Username=" + this.strLoginUserName);
                        // The password is stored in quotes, as Util.EncryptPwd returns it; the
                        // other values are stored as plain text.
                        strServerInfo = string.Format("{0}\r\n{1}", strServerInfo, "Password=\"" + Util.EncryptPwd(this.strLoginPassword) + "\"");
                        strServerInfo = string.Format("{0}\r\n{1}", strServerInfo, "BackupPath=" + this.txtTempPathBkp.Text.Trim());
                        strServerInfo = string.Format("{0}\r\n{1}", strServerInfo, "LoginType=" + strVMwareLogin.Trim());
                        strServerInfo = string.Format("{0}\r\n{1}", strServerInfo, string.Join(Environment.NewLine, lstVMDetails.ToArray()));
                        strServerInfo = string.Format("{0}\r\n{1}", strServerInfo, "VMVersion=" + this.strVMVersion.Trim());

                        // The data file name comes from the set name through GetBackupsetFilename.
                        string strFilename = objUtil.GetBackupsetFilename(strUserName, this.ApplicationDetails.UserName, false);
                        if (!objUtil.WriteFile(string.Format("{0}\\{1}\\{2}\\", this.ApplicationDetails.AppDataPath, "IBCOMMON", this.ApplicationDetails.UserName), strFilename + "_bkpdata.txt", strServerInfo, Encoding.Unicode))
                        {
                            UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_ERR_BKSET"));
                            return false;
                        }
                    }
                    else
                    {
                        UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_ERR_BKSETXML"));
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in VMware SaveBackupSet. Reason : " + ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes the login dialog's polling request on to the host.
        /// </summary>
        private void LoginVMware_StopServicePolling(object sender, Util.StatusEventArgs e)
        {
            if (this.StopServicePolling != null)
            {
                this.StopServicePolling(this, e);
            }
        }
        /// <summary>
        /// Saves the set and, on success, asks the host to open the scheduler for it. The set name
        /// and IsLocalBackup follow rbLocalBkp, as in SaveBackupSet.
        /// </summary>
        private void btnScheduleNow_Click(object sender, EventArgs e)
        {
            try
            {
                HideToolTipImage();
                if (this.SaveBackupSet())
                {
                    string strBkpSetName = string.Format("{0}({1})", Constants.VMWARE_BKPSET, this.strLiginIP);
                    if (this.LaunchSchedulerScreen != null)

                        this.LaunchSchedulerScreen(new ScheduleEventArgs() { BackupSet = (rbLocalBkp.Checked ? (strBkpSetName + "[Local]") : strBkpSetName), IsLocalBackup = rbLocalBkp.Checked });
                }
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }
        /// <summary>
        /// Passes the drive-mapping dialog's polling request on to the host.
        /// </summary>
        private void MapDriveDetails_StopServicePolling(object sender, Util.StatusEventArgs e)
        {
            if (this.StopServicePolling != null)
            {
                this.StopServicePolling(this, e);
            }
        }

        /// <summary>
        /// Returns one "Name=FullPath" line for each checked node in tnc and below, recursing into
        /// every node. A node is also listed when its parent is checked and it is not in the top
        /// collection; isParent is true only on the first call. Example: a checked disk gives
        /// "vmdk=hostA\web\[ds1] web/web.vmdk". Nested results add blank lines, which
        /// btnResore_Click removes when it splits the text. An exception is logged, and that call
        /// returns an empty string.
        /// </summary>
        protected string GetCheckedNodes(TreeNodeCollection tnc, bool isParentChecked, bool isParent = true)
        {
            StringBuilder sb = new StringBuilder();

            try
            {
                foreach (TreeNode node in tnc)
                {
                    if (node.Checked || (!isParent && isParentChecked))
                    {
                        string val = node.Name + "=" + node.FullPath.ToString();

                        if (val.Length > 0)
                            sb.AppendLine(val);
                    }

                    string valFromChild = string.Empty;

                    valFromChild = GetCheckedNodes(node.Nodes, node.Checked, false);

                    if (valFromChild.Length > 0)
                        sb.AppendLine(valFromChild);
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
                return string.Empty;
            }
        }

        /// <summary>
        /// Starts the vmdisk tool hidden with cmdlineargs and blocks until it exits, checking every
        /// 1.5 seconds. For versions beginning with 6.5 or 6.7, each check also tries to append one
        /// line of the tool's output to vmwrestoretrace6.5.txt; any failure there is ignored. The
        /// caller judges the result by inc_stat.txt, since this method returns nothing and only
        /// logs exceptions.
        /// </summary>
        private void ShellExeVMRestore(string executablepath, string cmdlineargs, string srtVMVersion)
        {
            try
            {
                string sOut = string.Empty;
                StreamReader sAsiStreamReader = null;
                System.Diagnostics.Process sAsiP = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(executablepath, cmdlineargs)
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
                    if (srtVMVersion.StartsWith("6.5") || srtVMVersion.StartsWith("6.7"))
                        sAsiStreamReader = sAsiP.StandardOutput;
                }
                catch { }
                do
                {
                    Thread.Sleep(1500);

                    try
                    {
                        if (srtVMVersion.StartsWith("6.5") || srtVMVersion.StartsWith("6.7"))
                        {
                            sOut = sAsiStreamReader.ReadLine();
                            objUtil.File_WriteAppend((Application.StartupPath + "\\bin 6.5\\"), "vmwrestoretrace6.5.txt", sOut, true, true, 6, Encoding.ASCII);
                        }
                    }
                    catch { }

                } while (!sAsiP.HasExited);
                try
                {
                    if (srtVMVersion.StartsWith("6.5") || srtVMVersion.StartsWith("6.7"))
                        sAsiStreamReader.Close();
                }
                catch { }
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in VMwareControl.ShellExeVMRestore: " + Ex.ToString());
            }
        }

        private List<string> GetVmNameDetails(List<string> VmdkListItems, string sVmName, string sType)
        {
            //For type vmnames, function will return the list of the distinct VM paths
            //For type vmdk, function will return the list of vmdk names whose vmname is sVmName parameter
            //For type fullpath, function will return the list of all full paths whose vmname is sVmName parameter

            List<string> outputList = new List<string>();
            // Each item is a "vmdk=<path>" line split on '\'. Four parts are datacenter, host, VM
            // and disk; three parts are host, VM and disk. The VM key is everything except the
            // disk: "vmdk=DC1\hostA\web\[ds1] web/web.vmdk" gives the key "DC1\hostA\web" and the
            // disk "[ds1] web/web.vmdk". Any other part count gives an empty key and disk. Results
            // keep first-seen order without duplicates, and names are matched ignoring case.
            foreach (string inlst in VmdkListItems)
            {
                string sVmVmdkPath = string.Empty;
                string svmdk = string.Empty;
                string svmFullPath = string.Empty;
                string filename = string.Empty;
                string[] arrVmdkDetails = inlst.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

                if (arrVmdkDetails.Length == 4)
                {
                    string strEsx = arrVmdkDetails[0].ToString().Replace("vmdk=", string.Empty);
                    sVmVmdkPath = strEsx + System.IO.Path.DirectorySeparatorChar + arrVmdkDetails[1].ToString().Trim();
                    svmdk = arrVmdkDetails[3].ToString().Trim();
                    sVmVmdkPath = sVmVmdkPath + System.IO.Path.DirectorySeparatorChar + arrVmdkDetails[2].ToString().Trim();
                    svmFullPath = inlst;

                }
                else if (arrVmdkDetails.Length == 3)
                {
                    sVmVmdkPath = arrVmdkDetails[0].ToString().Replace("vmdk=", string.Empty);
                    sVmVmdkPath = sVmVmdkPath + System.IO.Path.DirectorySeparatorChar + arrVmdkDetails[1].ToString().Trim();
                    svmdk = arrVmdkDetails[2];
                    svmFullPath = inlst;
                }

                switch (sType)
                {
                    case "vmnames":
                        {
                            if (!outputList.Contains(sVmVmdkPath))
                                outputList.Add(sVmVmdkPath);
                            break;
                        }
                    case "vmdk":
                        {
                            if (sVmName.Trim().ToLower() == sVmVmdkPath.Trim().ToLower())
                            {
                                if (!outputList.Contains(svmdk))
                                    outputList.Add(svmdk);
                            }
                            break;
                        }
                    case "fullpath":
                        {
                            if (sVmName.Trim().ToLower() == sVmVmdkPath.Trim().ToLower())
                            {
                                if (!outputList.Contains(svmFullPath))
                                    outputList.Add(svmFullPath);
                            }
                            break;
                        }

                }
            }
            return outputList;
        }

        /// <summary>
        /// Replaces only the last match. For example, "DC1\hostA\web" with "\" → " " gives
        /// "DC1\hostA web", which is the folder layout of a backup. When there is no match, Source
        /// is returned unchanged.
        /// </summary>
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
        /// Runs on the UI thread after DoWork returns by any path. It re-enables the browse and
        /// restore buttons, hides the progress label and clears IsRestoreInProgress.
        /// </summary>
        private void bgVMwRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.btnBrowseVMwareDir.Enabled = this.btnResore.Enabled = true;
                this.lblRestoreProgVMware.Hide();
                IsRestoreInProgress = false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Runs the restore on the worker thread in two phases. First it asks the service to
        /// download VDDK and waits for the answer. A failed download shows a message and ends the
        /// run, while an exception in this phase is only logged and the restore goes on. Then, for
        /// each selected VM, it reads the VM's settings from backup.ini, creates the VM with
        /// create_vm, uploads its disks through DoVMwareRestore, and finally shows a summary.
        /// e.Argument is the list of "vmdk=" lines from btnResore_Click.
        /// </summary>
        private void bgVMwRestore_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                objUtil.Write_Trace("Entered bgVMwRestore_DoWork()");

                // IsVddkDownloadRequired only picks the progress text; the download command is
                // sent either way.
                if (AdvanceBackupInterface.IsVddkDownloadRequired(this.strVMVersion))
                {
                    // Controls are touched through Invoke, because this code runs on the worker
                    // thread.
                    if (lblRestoreProgVMware.InvokeRequired)
                    {
                        lblRestoreProgVMware.Invoke((MethodInvoker)delegate
                        {
                            lblRestoreProgVMware.Text = "Downloading Vddk file. Please wait. . .";
                        });
                    }
                    else
                    {
                        this.lblRestoreProgVMware.Text = "Downloading VDDK library. . .";
                    }
                }

                try
                {
                    string bFileExists = string.Empty;
                    // A leftover vddk.txt is deleted so that an old result is not read as this
                    // one.
                    IDComponent.Utility.Util.DeleteFileEx(this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\vddk.txt");
                    objUtil.Write_Trace("VMwareControl.bgVMwRestore_DoWork: Download VDDK from service.");
                    bVDDKDownLoadSuccess = bVDDKDownloadRespReceived = false;
                    // The handler is attached before the command is sent, so the response cannot
                    // arrive before anything is listening.
                    TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(this.Instance_MessageReceived);
                    TCPClientWrapper.Instance.SendMessage(new VDDKDownloadCommand(strVMVersion));
                    if (StopServicePolling != null)
                        StopServicePolling(this, new IDComponent.Utility.Util.StatusEventArgs("1"));
                    // Checks every 500 ms until the TCP response has been handled or vddk.txt
                    // appears. File text "true" counts as success. Any content ends the wait;
                    // without "true", the success flag stays as the TCP handler left it.
                    do
                    {
                        Thread.Sleep(500);
                        Application.DoEvents();
                        if (File.Exists(this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\vddk.txt"))
                        {
                            bFileExists = File.ReadAllText(this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\vddk.txt");
                            IDComponent.Utility.Util.DeleteFileEx(this.ApplicationDetails.AppDataPath + "\\IBCOMMON\\vddk.txt");
                            if (string.IsNullOrEmpty(bFileExists))
                                break;
                            if (bFileExists.Trim().ToLower() == "true")
                                bVDDKDownLoadSuccess = true;
                            Thread.Sleep(1000);
                            Application.DoEvents();
                            break;
                        }
                    } while (!bVDDKDownloadRespReceived);

                    // Detached whichever way the wait ended.
                    TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(this.Instance_MessageReceived);

                    if (!bVDDKDownLoadSuccess)
                    {
                        objUtil.Write_Trace("VMwareControl.bgVMwRestore_DoWork: Unable to Download or Unzip VDDK from service()");

                        if (this.InvokeRequired)
                        {
                            this.Invoke((MethodInvoker)delegate
                            {
                                UserControls.MessageBoxForm.Show("Could not start VDDK service while downloading or unzipping. Try again.");
                            });
                        }
                        else
                        {
                            UserControls.MessageBoxForm.Show("Could not start VDDK service while downloading or unzipping. Try again.");
                        }
                        // Returning here still raises RunWorkerCompleted, which re-enables the
                        // buttons.
                        return;
                    }
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in VMwareControl.bgVMwRestore_DoWork: Unable to Download or Unzip VDDK from service(). Reason: " + ex.ToString());
                }


                if (lblRestoreProgVMware.InvokeRequired)
                {
                    lblRestoreProgVMware.Invoke((MethodInvoker)delegate
                    {
                        lblRestoreProgVMware.Text = "VMware data restore operation is in progress. . .";
                    });
                }
                else
                {
                    this.lblRestoreProgVMware.Text = "VMware data restore operation is in progress. . .";
                }

                Vmware objVmWareLib = new Vmware();
                // The result lists are reset, so the summary covers this run only.
                restoreVMSuccess.Clear();
                restoreVMFailure.Clear();

                List<string> lstVMItems = e.Argument as List<string>;
                // Distinct VM keys, such as "DC1\hostA\web", in selection order.
                List<string> lstVmNamesDetails = GetVmNameDetails(lstVMItems, string.Empty, "vmnames");

                objUtil.Write_Trace("[bgVMwRestore_DoWork]: lstVmNamesDetails.Count : " + lstVmNamesDetails.Count);

                string datastore = string.Empty, new_vmname = string.Empty, poweron = string.Empty, error_create = string.Empty;
                Hashtable Threetriplets = null;
                List<string> lstVmdkUploadStatus = new List<string>();

                foreach (string OrgVMName in lstVmNamesDetails)
                {
                    try
                    {
                        //reset values                        
                        datastore = string.Empty;
                        new_vmname = string.Empty;
                        error_create = string.Empty;
                        poweron = string.Empty;
                        // create_vm's outputs are reset for every VM, so one VM's results do not
                        // carry over to the next.
                        Threetriplets = new Hashtable();
                        List<string> lstVmdkDetails = new List<string>();

                        // The disk names selected for this VM. A copy goes by ref to
                        // GetUpdatedVmdkDetailsList and on to create_vm, while this list keeps the
                        // selected names for the lookup in Threetriplets.
                        List<string> lstVmdkDetailsTemp = GetVmNameDetails(lstVMItems, OrgVMName, "vmdk");
                        List<string> lstUpdatedVmdkDetails = new List<string>(lstVmdkDetailsTemp);

                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: lstVmdkDetails.Count : " + lstVmdkDetailsTemp.Count);

                        lstVmdkUploadStatus.Clear();

                        // The VM name is the last part of the key.
                        string tempVMName = OrgVMName.Substring(OrgVMName.LastIndexOf("\\") + 1);

                        // Local folder of the VM: the key's last '\' becomes a space, so
                        // "DC1\hostA\web" under strVMBackupDir gives "<dir>\DC1\hostA web\".
                        string vmsourceLoc = this.strVMBackupDir + System.IO.Path.DirectorySeparatorChar.ToString().Trim() + ReplaceLastOccurrence(OrgVMName, "\\", " ") + System.IO.Path.DirectorySeparatorChar.ToString().Trim();

                        // The local size of the VM folder, passed to create_vm as vmdkbytes.
                        long vmSize = objUtil.GetVMLocalSize(vmsourceLoc);
                        objUtil.GetUpdatedVmdkDetailsList(vmsourceLoc, ref lstUpdatedVmdkDetails);

                        string guestId = string.Empty;
                        // The VM's settings come from backup.ini in that folder, from the section
                        // named after the VM.
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "guestid", ref guestId);

                        string scsicontroller = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "scsicontroller", ref scsicontroller);

                        string memoryMB = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "memoryMB", ref memoryMB);
                        // Missing values fall back to 0 memory, 1 CPU, 0 for the video sizes,
                        // false for the flags and "automatic" for 3D render. A value that does not
                        // convert throws into the per-VM catch, which logs it and moves on to the
                        // next VM.
                        int memoryMBInt = Convert.ToInt32(string.IsNullOrEmpty(memoryMB) ? "0" : memoryMB);

                        string numberOfCPU = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "numcpu", ref numberOfCPU);
                        int numberOfCPUInt = Convert.ToInt32(string.IsNullOrEmpty(numberOfCPU) ? "1" : numberOfCPU);

                        string networkAdapter = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "network_adapter", ref networkAdapter);

                        string networkAdapter1 = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "network_adapter1", ref networkAdapter1);

                        string firmWare = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "firmware", ref firmWare);

                        string videoNumDisplay = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "VideonumDisplays", ref videoNumDisplay);
                        int videoNumDisplayInt = Convert.ToInt32(string.IsNullOrEmpty(videoNumDisplay) ? "0" : videoNumDisplay);

                        string videoRamSize = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "videoramsize", ref videoRamSize);
                        long videoRamSizeInt = Convert.ToInt32(string.IsNullOrEmpty(videoRamSize) ? "0" : videoRamSize);

                        string videoGraphicsMemory = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "videographicsmemory", ref videoGraphicsMemory);
                        long videoGraphicsMemoryInt = Convert.ToInt32(string.IsNullOrEmpty(videoGraphicsMemory) ? "0" : videoGraphicsMemory);

                        string videoGraphicsMemoryBoolInitial = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "videoramsizespecified", ref videoGraphicsMemoryBoolInitial);
                        // Convert.ToBoolean accepts "true" or "false" in any letter case.
                        bool videoGraphicsMemoryBool = Convert.ToBoolean(string.IsNullOrEmpty(videoGraphicsMemoryBoolInitial) ? "false" : videoGraphicsMemoryBoolInitial);

                        string video3dSupportBoolInital = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "graphicsMemorySizeInKBSpecified", ref video3dSupportBoolInital);
                        bool video3dSupportBool = Convert.ToBoolean(string.IsNullOrEmpty(video3dSupportBoolInital) ? "false" : video3dSupportBoolInital);

                        string video3dRender = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "video3drender", ref video3dRender);
                        video3dRender = string.IsNullOrEmpty(video3dRender) ? "automatic" : video3dRender;


                        string video3GraphicsMemoryInitial = string.Empty;
                        objUtil.ReadUserProfile(vmsourceLoc + "\\", "backup.ini", tempVMName, "enable3DSupport", ref video3GraphicsMemoryInitial);
                        bool video3GraphicsMemoryBool = Convert.ToBoolean(string.IsNullOrEmpty(video3GraphicsMemoryInitial) ? "false" : video3GraphicsMemoryInitial);


                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: Before create_vm()");
                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: strLiginIP: " + this.strLiginIP + " strLoginUserName:" + this.strLoginUserName + " strLoginPort:" + this.strLoginPort +
                            " tempVMName:" + tempVMName +
                            " vmSize: " + vmSize +
                            " guestId: " + guestId +
                            " memoryMB:" + memoryMBInt +
                            " scsicontroller:" + scsicontroller +
                            " numberOfCPUInt: " + numberOfCPUInt +
                            " networkAdapter:" + networkAdapter +
                            " networkAdapter1:" + networkAdapter1 +
                            " firmWare:" + firmWare +
                            " videoNumDisplayInt:" + videoNumDisplayInt +
                            " videoRamSizeInt:" + videoRamSizeInt +
                            " videoGraphicsMemoryInt:" + videoGraphicsMemoryInt +
                            " videoGraphicsMemoryBool: " + videoGraphicsMemoryBool +
                            " video3dSupportBool:" + video3dSupportBool +
                            " video3dRender:" + video3dRender +
                            " video3GraphicsMemoryBool:" + video3GraphicsMemoryBool);
                        // All the settings travel to create_vm in one Hashtable built by
                        // PrepareHashTable.
                        Hashtable vmCreateParams = PrepareHashTable(vmSize, guestId, memoryMBInt, scsicontroller, numberOfCPUInt, networkAdapter,
                                                        networkAdapter1, firmWare, videoNumDisplayInt, videoRamSizeInt,
                                                        videoGraphicsMemoryInt, videoGraphicsMemoryBool, video3dSupportBool,
                                                        video3dRender, video3GraphicsMemoryBool);

                        // create_vm hands its results back through ref. They are the datastore, a
                        // map from the selected disk names to the names GetModifiedVMPath puts in
                        // the paths, the new VM name, a power state and any error text.
                        objVmWareLib.create_vm(strLiginIP, strLoginUserName, strLoginPassword, strLoginPort, tempVMName, lstUpdatedVmdkDetails.ToArray(), ref datastore, ref Threetriplets, ref new_vmname, ref poweron, ref error_create, ref vmCreateParams);

                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: After create_vm()");

                        objUtil.Write_Trace("[bgVMwRestore_DoWork]: datastore: " + datastore + " new_vmname:" + new_vmname + " poweron:" + poweron + " error_create:" + error_create);

                        // A VM reported as powered on is counted as failed, and nothing is
                        // uploaded for it.
                        if (poweron.ToLowerInvariant() == "poweredon")
                        {
                            string strError = "Restore failed for Virtual machine: " + tempVMName + ".  Reason: VM is in Powered On state. Please switch off the virtual machine to continue restore.";
                            restoreVMFailure.Add(tempVMName);
                            objUtil.Write_Trace(strError);
                            if (error_create.Length > 0)
                                objUtil.Write_Trace(error_create);
                            continue;
                        }

                        // Any error text from create_vm also fails the VM before upload.
                        if (error_create.Length > 0)
                        {
                            string strError = "Unable to create the Virtual machine: " + tempVMName + ". Unable to upload vmdk files. Reason: " + error_create;
                            restoreVMFailure.Add(tempVMName);
                            objUtil.Write_Trace(strError);
                            continue;
                        }

                        // When create_vm reports a new VM and mapped disks, each selected disk
                        // found in the map contributes its mapped name, in selection order. The
                        // i-th full path is then rewritten by GetModifiedVMPath with the i-th
                        // mapped name. Otherwise the paths are uploaded as selected.
                        if (Threetriplets.Count > 0 && new_vmname.Length > 0)
                        {
                            for (int i = 0; i < lstVmdkDetailsTemp.Count; i++)
                            {
                                if (Threetriplets.ContainsKey(lstVmdkDetailsTemp[i]))
                                {
                                    string OutPut = Threetriplets[lstVmdkDetailsTemp[i]].ToString();
                                    lstVmdkUploadStatus.Add(OutPut);
                                }
                            }
                            List<string> lstFullPathsForUpload = GetVmNameDetails(lstVMItems, OrgVMName, "fullpath");
                            for (int i = 0; i < lstFullPathsForUpload.Count; i++)
                            {
                                string OutNew = GetModifiedVMPath(lstFullPathsForUpload[i], new_vmname, lstVmdkUploadStatus[i]);

                                lstVmdkDetails.Add(OutNew);
                            }
                        }
                        else
                        {
                            lstVmdkDetails = GetVmNameDetails(lstVMItems, OrgVMName, "fullpath");
                        }

                        // DoVMwareRestore puts the VM into restoreVMSuccess or restoreVMFailure.
                        DoVMwareRestore(lstVmdkDetails, tempVMName);
                        objUtil.Write_Trace("Exited bgVMwRestore_DoWork()");
                    }
                    catch (Exception exMain)
                    {
                        objUtil.Write_Trace("bgVMwRestore_DoWork(): Inside For loop: " + objUtil.FormatExceptionData(exMain));
                    }
                } // foreach (string OrgVMName in lstVmNamesDetails) end

                // The summary lists the successful names joined by commas, then the failed names
                // with a fixed upload reason. A run with neither shows only the heading.
                System.Text.StringBuilder resultStringBuilder = new System.Text.StringBuilder();

                resultStringBuilder.Append("VMware Restore operation status summary:" + System.Environment.NewLine + System.Environment.NewLine);

                if (restoreVMSuccess.Count > 0)
                {
                    resultStringBuilder.Append("Restore operation completed successfully for following VM: " + System.Environment.NewLine);

                    String strRestoreSuccessVMNames = string.Empty;
                    foreach (string strVM in restoreVMSuccess)
                    {
                        strRestoreSuccessVMNames = strRestoreSuccessVMNames + strVM + ",";
                    }

                    strRestoreSuccessVMNames = strRestoreSuccessVMNames.TrimEnd(new char[] { ',' });
                    resultStringBuilder.Append(strRestoreSuccessVMNames);

                    resultStringBuilder.Append(Environment.NewLine + Environment.NewLine);
                }

                if (restoreVMFailure.Count > 0)
                {
                    resultStringBuilder.Append("Restore operation failed for following VM: " + Environment.NewLine);

                    String strRestoreFailureVMNames = string.Empty;
                    foreach (string strVM in restoreVMFailure)
                    {
                        strRestoreFailureVMNames = strRestoreFailureVMNames + strVM + ",";
                    }

                    strRestoreFailureVMNames = strRestoreFailureVMNames.TrimEnd(new char[] { ',' });
                    resultStringBuilder.Append(strRestoreFailureVMNames);

                    resultStringBuilder.Append(Environment.NewLine);
                    resultStringBuilder.Append("Reason: Uploading of vmdk failed.");
                }

                // Shown through Invoke while on the worker thread.
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        UserControls.MessageBoxForm.Show(resultStringBuilder.ToString());
                    });
                }
                else
                {
                    UserControls.MessageBoxForm.Show(resultStringBuilder.ToString());
                    objUtil.Write_Trace(resultStringBuilder.ToString());
                }

            }
            catch (Exception ex)
            {
                UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_RESTORE_ERR") + ex.Message.ToString());
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));

            }
        }

        /// <summary>
        /// Uploads each disk of one VM from the local backup with the vmdisk tool, then records the
        /// VM once in restoreVMSuccess or restoreVMFailure. The VM name in the paths is the one on
        /// the host; GetModifiedVMPath renamed it if create_vm made a new VM. originalvmName is
        /// what locates the local folder. A disk counts as uploaded when the tool leaves
        /// inc_stat.txt behind, and one missing status file marks the whole VM as failed.
        /// </summary>
        private void DoVMwareRestore(List<string> VmdkListItems, string originalvmName)
        {
            objUtil.Write_Trace("Entered DoVMwareRestore()");
            bool bVMVmdkUpload = true;

            try
            {
                string strEsx = string.Empty;
                string strVMdatastroe = string.Empty;
                string strVMdisk = string.Empty;
                string strVMVmdkPath = string.Empty;
                string strVMVmdkPath6_5 = string.Empty;
                string filename = string.Empty;
                string strVMName = string.Empty;
                string strThumbprintval = string.Empty;
                string clonemoref = string.Empty;
                string Exe6_5path = Application.StartupPath + "\\bin\\";
                string vmRestoreLocation = this.txtBackupDir.Text.Trim();
                string vmdiskExeLocation = Application.StartupPath + "\\bin\\vmdisk.exe";
                // Versions starting with 6.5 or 6.7 use vmdisk6.5.exe in "bin 6.5"; all others use
                // vmdisk.exe in "bin".
                if (strVMVersion.StartsWith("6.5") || strVMVersion.StartsWith("6.7"))
                {
                    vmdiskExeLocation = Application.StartupPath + "\\bin 6.5\\vmdisk6.5.exe";
                    Exe6_5path = Application.StartupPath + "\\bin 6.5\\";
                }

                foreach (string VmdkList in VmdkListItems)
                {
                    try
                    {
                        string[] arrVmdkDetails = VmdkList.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                        if (arrVmdkDetails.Length == 4)
                        {
                            strEsx = arrVmdkDetails[0].ToString().Replace("vmdk=", string.Empty);
                            strVMdatastroe = arrVmdkDetails[1].ToString().Trim();
                            strVMdisk = arrVmdkDetails[3].ToString().Trim();
                            filename = arrVmdkDetails[3].ToString().Trim().Substring(arrVmdkDetails[3].ToString().Trim().LastIndexOf("/") + 1);
                            strVMName = arrVmdkDetails[2].ToString().Trim();
                            strVMVmdkPath = vmRestoreLocation + "\\" + strEsx + "\\" + strVMdatastroe + " " + originalvmName + "\\" + filename;
                        }
                        else if (arrVmdkDetails.Length == 3)
                        {
                            strVMdatastroe = arrVmdkDetails[0].ToString().Replace("vmdk=", string.Empty);
                            strVMdisk = arrVmdkDetails[2].ToString().Trim();
                            filename = arrVmdkDetails[2].ToString().Trim().Substring(arrVmdkDetails[2].ToString().Trim().LastIndexOf("/") + 1);
                            strVMName = arrVmdkDetails[1].ToString().Trim();
                            strVMVmdkPath = vmRestoreLocation + "\\" + strVMdatastroe + " " + originalvmName + "\\" + filename;
                        }

                        // A disk missing locally only shows a message; it neither passes nor fails
                        // the VM.
                        if (File.Exists(strVMVmdkPath))
                        {
                            // cmdlineargs is the line that is run, and it shows the password
                            // masked. cmdlineargs1 carries the EncryptPwd value and is only
                            // written to the trace files.
                            string cmdlineargs = "-clone " + '\"' + strVMVmdkPath + '\"' + " -host " + '\"' + strLiginIP + '\"' + " -user " + '\"' + strLoginUserName + '\"' + " -password " + '\"' + "******" + '\"' + " " + '\"' + strVMdisk + '\"';
                            string cmdlineargs1 = "-clone " + '\"' + strVMVmdkPath + '\"' + " -host " + '\"' + strLiginIP + '\"' + " -user " + '\"' + strLoginUserName + '\"' + " -password " + '\"' + Util.EncryptPwd(strLoginPassword) + '\"' + " " + '\"' + strVMdisk + '\"';

                            // Versions 6.5 and 6.7 also pass the VM's entry from CLONE_MOREF_all,
                            // looked up by the host-side VM name, and the value returned by
                            // getThumbprint. An unknown VM passes an empty quoted moref. The whole
                            // map is traced.
                            if (strVMVersion.StartsWith("6.5") || strVMVersion.StartsWith("6.7"))
                            {

                                Hashtable hashclonemoref = new Hashtable();
                                Vmware objVmWareLib = new Vmware();
                                hashclonemoref = objVmWareLib.CLONE_MOREF_all(strLiginIP, strLoginUserName, strLoginPassword, strLoginPort, null, null);
                                strThumbprintval = objVmWareLib.getThumbprint(strLiginIP);
                                clonemoref = (string)hashclonemoref[strVMName];
                                if (string.IsNullOrEmpty(clonemoref))
                                    clonemoref = "\"" + "\"";

                                objUtil.Write_Trace("VMware Restore HASH_VMRestore:: ");
                                objUtil.File_WriteAppend((Application.StartupPath + "\\bin 6.5\\"), "vmwrestoretrace6.5.txt", "VMware Restore HASH_VMRestore:: ", true, true, 6, Encoding.ASCII);

                                foreach (DictionaryEntry entry in hashclonemoref)
                                {
                                    objUtil.Write_Trace(string.Format("{0} = {1}", entry.Key, entry.Value));
                                    objUtil.File_WriteAppend((Application.StartupPath + "\\bin 6.5\\"), "vmwrestoretrace6.5.txt", string.Format("{0} = {1}", entry.Key, entry.Value), true, true, 6, Encoding.ASCII);
                                }

                                cmdlineargs = "-clone " + '\"' + strVMVmdkPath + '\"' + " -host " + '\"' + strLiginIP + '\"' + " -user " + '\"' + strLoginUserName + '\"' + " -password " + '\"' + "******" + '\"' + " -vm moref=" + '\"' + clonemoref + '\"' + " -thumb " + '\"' + strThumbprintval + '\"' + " " + '\"' + strVMdisk + '\"';
                                cmdlineargs1 = "-clone " + '\"' + strVMVmdkPath + '\"' + " -host " + '\"' + strLiginIP + '\"' + " -user " + '\"' + strLoginUserName + '\"' + " -password " + '\"' + Util.EncryptPwd(strLoginPassword) + '\"' + " -vm moref=" + '\"' + clonemoref + '\"' + " -thumb " + '\"' + strThumbprintval + '\"' + " " + '\"' + strVMdisk + '\"';
                            }


                            // psd.txt in the tool folder holds the login password while the tool
                            // runs, and it is deleted right after ShellExeVMRestore returns.
                            if (File.Exists(Exe6_5path + "psd.txt"))
                                IDComponent.Utility.Util.DeleteFileEx(Exe6_5path + "psd.txt");

                            StreamWriter swpwdfile = new StreamWriter((Exe6_5path + "psd.txt"), false);
                            if (swpwdfile != null)
                            {
                                swpwdfile.Write(strLoginPassword);
                                swpwdfile.Close();
                            }
                            string binpath = "bin\\";
                            string exename = "vmdisk.exe";
                            if (strVMVersion.StartsWith("6.5") || strVMVersion.StartsWith("6.7"))
                            {
                                exename = "vmdisk6.5.exe";
                                binpath = "bin 6.5\\";
                            }

                            IDComponent.Utility.Util.IsExeRunning(exename, true);
                            string strCurAppPath = Application.StartupPath.ToString().Trim() + "\\";
                            try
                            {
                                // A copy of the tool in the application folder, if there is one,
                                // replaces the copy in the bin folder and is made writable. A
                                // failed copy is only logged.
                                if (File.Exists(strCurAppPath + exename))
                                {
                                    File.Copy(strCurAppPath + exename, (strCurAppPath + binpath + exename), true);
                                    File.SetAttributes(strCurAppPath + binpath + exename, FileAttributes.Normal);
                                }
                            }
                            catch (Exception Ex)
                            {
                                objUtil.Write_Trace(objUtil.FormatExceptionData(Ex));
                            }

                            objUtil.Write_Trace("New VMware Restore commands:: cmdlineargs: " + cmdlineargs1);

                            string abcpath = string.Empty;
                            if (strVMVersion.StartsWith("6.5") || strVMVersion.StartsWith("6.7"))
                            {
                                abcpath = Application.StartupPath + "\\bin 6.5\\";
                                objUtil.File_WriteAppend(abcpath, "vmwrestoretrace6.5.txt", "VMware Restore commands from GUI:: " + cmdlineargs1, true, true, 6, Encoding.ASCII);
                            }
                            else
                            {
                                abcpath = Application.StartupPath + "\\bin\\";
                                objUtil.File_WriteAppend(abcpath, "vmwrestoretrace.txt", "VMware Restore commands from GUI:: " + cmdlineargs1, true, true, 6, Encoding.ASCII);
                            }

                            //Detect if inc_stat.txt exist, delete it.
                            string strStatusFile = abcpath + "inc_stat.txt";
                            if (File.Exists(strStatusFile))
                                IDComponent.Utility.Util.DeleteFileEx(strStatusFile);

                            ShellExeVMRestore(vmdiskExeLocation, cmdlineargs, strVMVersion);
                            if (File.Exists(Exe6_5path + "psd.txt"))
                                IDComponent.Utility.Util.DeleteFileEx(Exe6_5path + "psd.txt");

                            string resmessage = string.Empty;

                            // If there is no inc_stat.txt after the run, this disk failed, and
                            // bVMVmdkUpload stays false for the rest of the VM's disks.
                            if (File.Exists(strStatusFile) == false)
                            {
                                // When the disk's VM name differs from originalvmName, both names
                                // appear in the message.
                                if (!string.IsNullOrEmpty(strVMName) && strVMName != originalvmName)
                                    resmessage = "Uploading of vmdk failed for Virtual Machine. \nOriginal VM Name: " + originalvmName + " Updated VM Name:" + strVMName + " Vmdk:" + filename;
                                else
                                    resmessage = "Uploading of vmdk failed for Virtual Machine: " + strVMName + " Vmdk:" + filename;
                                bVMVmdkUpload = false;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(strVMName) && strVMName != originalvmName)
                                    resmessage = "Uploading of vmdk completed for Virtual Machine. \nOriginal VM Name: " + originalvmName + " Updated VM Name: " + strVMName + " Vmdk:" + filename;
                                else
                                    resmessage = "Uploading of vmdk completed for Virtual Machine: " + strVMName + " Vmdk:" + filename;
                            }
                            objUtil.Write_Trace("[DoVMwareRestore] : " + resmessage);
                        }
                        else
                        {
                            UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_VMDK_NOT_FOUND") + "\n" + strVMVmdkPath);
                        }
                    }
                    catch (Exception exMain)
                    {
                        objUtil.Write_Trace("DoVMwareRestore(): Inside for loop: " + objUtil.FormatExceptionData(exMain));
                    }


                } // foreach end

                // The VM is listed under the name parsed from the last disk when that name is set
                // and differs from originalvmName; otherwise it is listed under originalvmName.
                if (bVMVmdkUpload)
                {
                    if (!string.IsNullOrEmpty(strVMName) && strVMName != originalvmName)
                        restoreVMSuccess.Add(strVMName);
                    else
                        restoreVMSuccess.Add(originalvmName);
                }
                else
                {
                    if (!string.IsNullOrEmpty(strVMName) && strVMName != originalvmName)
                        restoreVMFailure.Add(strVMName);
                    else
                        restoreVMFailure.Add(originalvmName);
                }

                objUtil.Write_Trace("Exited DoVMwareRestore()");
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        // Collects the additional parameters used when a new VM is created during restore.
        private Hashtable PrepareHashTable(long vmSize, string guestId, int memoryMBInt, string scsicontroller, int numberOfCPUInt, string networkAdapter, string networkAdapter1, string firmWare,
                                  int videoNumDisplayInt, long videoRamSizeInt, long videoGraphicsMemoryInt, bool videoGraphicsMemoryBool, bool video3dSupportBool, string video3dRender,
                                  bool video3GraphicsMemoryBool)
        {
            Hashtable triplets = new Hashtable();

            try
            {
                // create_vm receives these exact key strings; vmSize goes under "vmdkbytes". Each
                // key is added once, so Add never meets a duplicate.
                triplets.Add("vmdkbytes", vmSize);
                triplets.Add("guestid", guestId);
                triplets.Add("memeory_inmb", memoryMBInt);
                triplets.Add("scscicontroller", scsicontroller);
                triplets.Add("numcpu", numberOfCPUInt);
                triplets.Add("network_adapter", networkAdapter);
                triplets.Add("network_adapter1", networkAdapter1);
                triplets.Add("firmware", firmWare);
                triplets.Add("videonumdisplay", videoNumDisplayInt);
                triplets.Add("videoramsize", videoRamSizeInt);
                triplets.Add("videographicsmemory", videoGraphicsMemoryInt);
                triplets.Add("bvideoramsizespecified", videoGraphicsMemoryBool);
                triplets.Add("bvideo3dsupport", video3dSupportBool);
                triplets.Add("svideo3drender", video3dRender);
                triplets.Add("bvideo3graphicsmemory", video3GraphicsMemoryBool);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
            return triplets;

        }

        /// <summary>
        /// Rewrites a selected full path for the VM that create_vm made. The VM part becomes
        /// newVMName and the disk part becomes newVmdkName, while the "vmdk=" prefix, datacenter
        /// and host are kept. Example: "vmdk=DC1\hostA\web\&lt;disk&gt;" with "web1" and "&lt;new
        /// disk&gt;" gives "vmdk=DC1\hostA\web1\&lt;new disk&gt;". Any other part count, or an
        /// exception, gives an empty string.
        /// </summary>
        private string GetModifiedVMPath(string oldPath, string newVMName, string newVmdkName)
        {
            string modifiedLine = string.Empty;
            try
            {
                string[] arrLineDetails = oldPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

                if (arrLineDetails.Length == 4)
                {
                    string strEsx = arrLineDetails[0];
                    string strVMdatastroe = arrLineDetails[1].ToString().Trim();

                    modifiedLine = strEsx + System.IO.Path.DirectorySeparatorChar + strVMdatastroe + System.IO.Path.DirectorySeparatorChar + newVMName + System.IO.Path.DirectorySeparatorChar + newVmdkName;
                }
                else if (arrLineDetails.Length == 3)
                {
                    string strVMdatastroe = arrLineDetails[0];
                    modifiedLine = strVMdatastroe + System.IO.Path.DirectorySeparatorChar + newVMName + System.IO.Path.DirectorySeparatorChar + newVmdkName;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
            return modifiedLine;
        }


        /// <summary>
        /// Starts a restore. It checks that a source folder is set, collects the "vmdk=" lines of
        /// the checked disks, and makes sure the VDDK VerifySSLCertificates registry value exists.
        /// It then asks for confirmation, maps a network source to its UNC path, and hands the
        /// lines to bgVMwRestore. Each early return leaves the buttons enabled and no restore
        /// running.
        /// </summary>
        private void btnResore_Click(object sender, EventArgs e)
        {
            string filename = string.Empty;
            string strPasswrodNew = string.Empty;
            this.strVMBackupDir = this.txtBackupDir.Text.Trim();
            List<string> selectedItems = new List<string>();
            try
            {
                if (string.IsNullOrEmpty(this.txtBackupDir.Text.Trim()))
                {
                    UserControls.MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizationString("VMWARE_SEL_BKP_DIR"), IBIDVMWAREDATA));
                    txtBackupDir.Focus();
                    return;
                }
                // Each root's subtree is scanned, and only disk lines are kept, since disks are
                // what gets uploaded.
                for (int i = 0; i < this.tvVMwareRestore.Nodes.Count; i++)
                {
                    string strNodes1;
                    strNodes1 = GetCheckedNodes(tvVMwareRestore.Nodes[i].Nodes, false);
                    char[] delimiter2 = new char[] { '\r', '\n' };
                    string[] allNodes1 = strNodes1.Split(delimiter2, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s1 in allNodes1)
                    {
                        if (s1.StartsWith("vmdk="))
                            selectedItems.Add(s1);
                    }
                }

                if (selectedItems.Capacity <= 0)
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_SEL_VM_4_RESTORE"));
                    return;
                }

                // If VerifySSLCertificates is missing under the 32-bit registry view of the VDDK
                // key, it is created as DWORD 0. Failing to write it ends the restore with only a
                // trace line.
                if ((string)IDComponent.Utility.Util.ReadFromRegistry("HKEY_LOCAL_MACHINE", "SOFTWARE\\Wow6432Node\\VMware, Inc.\\VMware Virtual Disk Development Kit", "VerifySSLCertificates") == null)
                {
                    if (!IDComponent.Utility.Util.WriteIntoRegistry("HKEY_LOCAL_MACHINE", "SOFTWARE\\Wow6432Node\\VMware, Inc.\\VMware Virtual Disk Development Kit", "VerifySSLCertificates", "0", "DWORD"))
                    {
                        objUtil.Write_Trace("Error: Unable to write into registry - HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\VMware, Inc.\\VMware Virtual Disk Development Kit");
                        return;
                    }
                }


                string strVM = string.Empty;
                string strEsx = string.Empty;
                string strActualVMName = string.Empty;
                foreach (string VmdkList in selectedItems)
                {
                    filename = VmdkList.Substring(VmdkList.LastIndexOf("\\") + 1);
                    strEsx = filename.Substring(0, filename.IndexOf("/"));
                    if (!strVM.Contains(strEsx))
                        strVM = strVM + "\n" + strEsx;
                    strActualVMName = VmdkList.Substring(VmdkList.IndexOf("\\") + 1);
                    strActualVMName = strActualVMName.Substring(0, strActualVMName.IndexOf("\\"));
                    strPasswrodNew = strPasswrodNew + "\n" + strActualVMName + " : " + filename;
                }
                // Cancel on the warning stops here.
                if (UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_WARNING") + "\n\n* " + LocalizationUtility.GetLocalizationString("VMWARE_RST_OVERWRITE_VMDK").Trim() + "\n\n* " + LocalizationUtility.GetLocalizationString("VMWARE_OFF_VM_BE_4_RST").Trim(), UserControls.MessageBoxFormButtons.OKCancel) == DialogResult.Cancel)
                {
                    return;
                }

                #region MapNetworkDrive

                string vmrestorelocaltemppath = strVMBackupDir;
                string srcFolderDrive = vmrestorelocaltemppath[0].ToString();
                // A source on a mapped network drive is restored through its UNC path. "Z:\dir",
                // with Z mapped to "\\server\share", becomes "\\server\share\dir". If the mapping
                // dialog returns a different UNC path, that one is substituted, and strVMBackupDir
                // then holds the UNC form.
                if (Char.IsLetter(srcFolderDrive, 0) && new System.IO.DriveInfo(srcFolderDrive).DriveType == System.IO.DriveType.Network)
                {
                    //Get the UNC Path Start
                    string strUNCPath = objUtil.LetterToUNCPath(srcFolderDrive);

                    if (string.IsNullOrEmpty(strUNCPath.Trim()))
                    {
                        UserControls.MessageBoxForm.Show("VMWare Restore: Unable to get the UNC path of the source drive: " + srcFolderDrive);
                        return;
                    }

                    vmrestorelocaltemppath = strUNCPath + vmrestorelocaltemppath.Substring(2);
                    objUtil.Write_Trace("VMWareRestore UNC Path - Old: " + vmrestorelocaltemppath);

                    UserControls.DiskImageMapDetails objProgress = new UserControls.DiskImageMapDetails(srcFolderDrive, strUNCPath);
                    objProgress.StopServicePolling += new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    DialogResult dRes = objProgress.ShowDialog();
                    objProgress.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);

                    if (dRes != DialogResult.OK)
                    {
                        return;
                    }

                    if (!string.IsNullOrEmpty(objProgress.UNCPath) && objProgress.UNCPath != strUNCPath)
                    {
                        vmrestorelocaltemppath = vmrestorelocaltemppath.Replace(strUNCPath, objProgress.UNCPath);
                    }
                    objUtil.Write_Trace("VMWareRestore UNC Path: After update: " + vmrestorelocaltemppath);

                    //Get the UNC path End
                    this.strVMBackupDir = vmrestorelocaltemppath;
                }
                #endregion

                // The buttons stay disabled until RunWorkerCompleted, so a second run cannot be
                // started from them while one is busy.
                this.btnBrowseVMwareDir.Enabled = this.btnResore.Enabled = false;
                this.IsRestoreInProgress = true;
                lblRestoreProgVMware.Show();
                this.bgVMwRestore.RunWorkerAsync(selectedItems);

            }
            catch (Exception ex)
            {
                UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_ERR_WHILE_RST") + ex.Message.ToString());
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        // Hides the check box of a tree node.
        private void HideCheckBox(TreeNode node)
        {
            try
            {
                // Sends TVM_SETITEM with state 0 under the state-image mask, which removes the
                // node's state image, the check box, from the native tree. The item is copied to
                // unmanaged memory for the call and freed after it.
                TVITEM tvi;
                tvi = new TVITEM();
                tvi.hItem = node.Handle;
                tvi.mask = TVIF_STATE;
                tvi.stateMask = TVIS_STATEIMAGEMASK;
                tvi.state = 0;
                IntPtr lparam = Marshal.AllocHGlobal(Marshal.SizeOf(tvi));
                Marshal.StructureToPtr(tvi, lparam, false);
                SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, lparam);
                Marshal.FreeHGlobal(lparam);
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Host, datacenter and disk nodes lose their check box and are drawn normally. VM nodes
        /// keep theirs and have their text drawn in black at the node bounds. Disk nodes still get
        /// checked through tvVMwareRestore_AfterCheck when their VM is checked.
        /// </summary>
        private void tvVMwareRestore_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                if ((e.Node.Name == "ipaddr") || e.Node.Name == "datacentre" || e.Node.Name == "vmdk")
                {
                    HideCheckBox(e.Node);
                    e.DrawDefault = true;
                }
                else
                    e.Graphics.DrawString(e.Node.Text, e.Node.TreeView.Font, Brushes.Black, e.Node.Bounds.X, e.Node.Bounds.Y);
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Copies a node's check state to its children, except for host nodes. Each child's change
        /// raises this handler again, so checking a VM checks all of its disks.
        /// </summary>
        private void tvVMwareRestore_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Name.ToString().ToLowerInvariant() != "ipaddr")
                {
                    foreach (TreeNode tn in e.Node.Nodes)
                    {
                        tn.Checked = e.Node.Checked;
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void tvVMwareRestore_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Redraws the tree so that newly shown nodes pass through tvVMwareRestore_DrawNode.
            try { tvVMwareRestore.Invalidate(); }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try { toolTip1.SetToolTip(this.pictOnlineBkpHelp, "Backup VMware virtual machine(s) data to \nlocal destination and upload to cloud."); }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try { toolTip1.SetToolTip(this.pictLocalBkpHelp, "Backup VMware virtual machine(s) \ndata to local destination."); }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Checks each node below treeNode exactly when its FullPath is in lstCheckedItems, and
        /// unchecks the rest; the node passed in is not changed. Example: an ESX VM with FullPath
        /// "hostA\web" matches the saved path "\hostA\web" once its outer backslashes are trimmed.
        /// Errors are swallowed.
        /// </summary>
        private void CheckRecursive(TreeNode treeNode)
        {
            try
            {
                foreach (TreeNode tn in treeNode.Nodes)
                {
                    if (lstCheckedItems.Contains(tn.FullPath))
                        tn.Checked = true;
                    else
                        tn.Checked = false;
                    CheckRecursive(tn);
                }
            }
            catch { }
        }

        /// <summary>
        /// Re-checks the VMs of a saved set and restores its backup path, returning at once before
        /// Launch, while objUtil is null. The path box is cleared first. When the set has items,
        /// the box gets the first item's BackupPath with one trailing '\', so "D:\VM" becomes
        /// "D:\VM\". The saved paths are "datacenter\host\name" with the outer backslashes trimmed
        /// and duplicates dropped, and CheckRecursive matches them against the tree.
        /// </summary>
        private void SelectionRetain(string backupSet)
        {
            try
            {

                string strUserName = string.Empty;
                string strVMPath = string.Empty;
                if (objUtil == null)
                    return;
                this.lstCheckedItems.Clear();
                txtTempPathBkp.Text = string.Empty;
                // The user name comes from the machine INI, not from ApplicationDetails.
                objUtil.ReadUserProfile(this.ApplicationDetails.AppDataPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref strUserName);
                List<Util.VMListDeatils> lstBackupItems = objUtil.GetVMwareBackupsetContent(strUserName, backupSet);
                if (lstBackupItems.Count > 0)
                {
                    foreach (IDComponent.Utility.Util.VMListDeatils objVMList in lstBackupItems)
                    {
                        strVMPath = objVMList.vm_datacentre + "\\" + objVMList.vm_ip + "\\" + objVMList.vm_name;
                        if (!this.lstCheckedItems.Contains(strVMPath.Trim(new char[] { '\\' })))
                            this.lstCheckedItems.Add(strVMPath.Trim(new char[] { '\\' }));
                    }
                    txtTempPathBkp.Text = lstBackupItems[0].vmSrvDetails.BackupPath.TrimEnd(new char[] { '\\' }) + "\\";
                }
                foreach (TreeNode tn in this.treeListViewCtrl1.TreeView.Nodes)
                {
                    CheckRecursive(tn);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }
        /// <summary>
        /// Acts only on checking. It disables the encryption combo, shows the online labels, fits
        /// the path box between the label and the browse button, and re-selects the online set's
        /// VMs.
        /// </summary>
        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {

                if (rbOnlineBkp.Checked)
                {
                    cmbLocalEncrypt.Enabled = false;
                    BackupTypeValue = BackupType.OnlineBackup;
                    lblLocalBkpPathVM.Text = LocalizationUtility.GetLocalizationString("LBL_VMWARE_ONLINE_BKP_PATH");
                    txtTempPathBkp.Left = lblLocalBkpPathVM.Right + 5;
                    txtTempPathBkp.Width = this.btnBkpBrowsePath.Left - txtTempPathBkp.Left - 5;
                    btnBkpBrowsePath.Enabled = true;
                    lblVMwareBackup.Text = LocalizationUtility.GetLocalizationString("VMWARE_VM_BKP_TO_ACC");
                    string strBkpSetName = string.Format("{0}({1})", Constants.VMWARE_BKPSET, this.strLiginIP);
                    SelectionRetain(strBkpSetName);
                }
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Acts only on checking. It enables the encryption combo, picks the plain or encrypted
        /// label by the combo index, and re-selects the VMs of the "[Local]" set.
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
                        lblLocalBkpPathVM.Text = LocalizationUtility.GetLocalizationString("LBL_VMWARE_LOCAL_BKP_PATH");
                    }
                    else
                    {
                        lblLocalBkpPathVM.Text = LocalizationUtility.GetLocalizationString("LBL_VMWARE_LOCAL_ENC_BKP_PATH");
                    }
                    txtTempPathBkp.Left = lblLocalBkpPathVM.Right + 5;
                    txtTempPathBkp.Width = this.btnBkpBrowsePath.Left - txtTempPathBkp.Left - 5;

                    Util objUtilLocal = new IDComponent.Utility.Util(this.ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                    string strPDrive = string.Empty;
                    objUtilLocal.ReadUserProfile(this.ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref strPDrive);
                    // When the machine INI has a PortableDrive value and the path box is empty,
                    // the box gets that drive's root, such as "E:\", with the value's first
                    // character taken as the letter.
                    if (strPDrive.Length > 0)
                    {
                        strPDrive = strPDrive[0].ToString();
                        if (string.IsNullOrEmpty(txtTempPathBkp.Text.Trim()))
                            txtTempPathBkp.Text = strPDrive + ":\\";
                        btnBkpBrowsePath.Enabled = true;
                    }
                    lblVMwareBackup.Text = LocalizationUtility.GetLocalizationString("VMWARE_TO_YOUR_MACHINE");
                    string strBkpSetName = string.Format("{0}({1}){2}", Constants.VMWARE_BKPSET, this.strLiginIP, "[Local]");
                    SelectionRetain(strBkpSetName);
                }
            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Only the label changes with the index. The path box is then re-placed from the label's
        /// new right edge.
        /// </summary>
        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    lblLocalBkpPathVM.Text = LocalizationUtility.GetLocalizationString("LBL_VMWARE_LOCAL_BKP_PATH");
                }
                else
                {
                    lblLocalBkpPathVM.Text = LocalizationUtility.GetLocalizationString("LBL_VMWARE_LOCAL_ENC_BKP_PATH");
                }
                txtTempPathBkp.Left = lblLocalBkpPathVM.Right + 5;
                txtTempPathBkp.Width = this.btnBkpBrowsePath.Left - txtTempPathBkp.Left - 5;


            }
            catch (Exception ex) { objUtil.Write_Trace(objUtil.FormatExceptionData(ex)); }
        }

        /// <summary>
        /// Sets the list columns to 30 %, 50 % and 20 % of the control width, so 600 px gives 180,
        /// 300 and 120. It expects three columns, and any error is swallowed.
        /// </summary>
        private void VMwareControl_Resize(object sender, EventArgs e)
        {
            try
            {
                treeListViewCtrl1.ListView.Columns[0].Width = (treeListViewCtrl1.Width * 30) / 100;
                treeListViewCtrl1.ListView.Columns[1].Width = (treeListViewCtrl1.Width * 50) / 100;
                treeListViewCtrl1.ListView.Columns[2].Width = (treeListViewCtrl1.Width * 20) / 100;

                HideToolTipImage();
            }
            catch
            { }
        }

        /// <summary>
        /// Hides the custom CBT tooltip and stops its auto-hide timer. It is called on launch, on
        /// resize and on clicks.
        /// </summary>
        private void HideToolTipImage()
        {
            try
            {
                picToolTipImage.Visible = lblToolTipMessage.Visible = false;
                timer1.Stop();
                timer1.Enabled = false;
            }
            catch
            { }
        }

        /// <summary>
        /// Shows a custom tooltip above the CBT help icon, with a link on "disabling CBT". The link
        /// range comes from IndexOf, so it follows the phrase if the text changes. The picture's
        /// left edge is set at the icon's centre minus the picture width plus 20, and its bottom 1
        /// px below the icon's top. timer1 hides it on its next tick.
        /// </summary>
        private void pictCBTHelp_Click(object sender, EventArgs e)
        {
            try
            {
                lblToolTipMessage.Text = "The CBT feature tracks disk sectors that have been modified\non the virtual disk and supports fast incremental backup.\n" + '\n' + "Read more for details on disabling CBT manually";
                int index = lblToolTipMessage.Text.IndexOf("disabling CBT");
                lblToolTipMessage.LinkArea = new LinkArea(index, "disabling CBT".Length);

                picToolTipImage.Location = new Point(pictCBTHelp.Left + pictCBTHelp.Width / 2 - picToolTipImage.Width + 20, pictCBTHelp.Top - picToolTipImage.Height + 1);
                // The label is moved into the picture at (5, 25), so it is drawn over the picture.
                lblToolTipMessage.Parent = picToolTipImage;
                lblToolTipMessage.Location = new Point(5, 25);

                picToolTipImage.Visible = lblToolTipMessage.Visible = true;
                lblToolTipMessage.BringToFront();

                timer1.Enabled = true;
                timer1.Start();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// One tick hides the tooltip and stops the timer.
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
        /// Opens the CBTFAQLINK resource with the default handler, or a fixed address when the
        /// resource is empty. Failures are ignored.
        /// </summary>
        private void lblToolTipMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                string vmwareFAQURL = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("CBTFAQLINK");
                if (string.IsNullOrEmpty(vmwareFAQURL))
                    vmwareFAQURL = "https://www.vendor.example/vmware-faq-cbt.htm#vmCBT";
                System.Diagnostics.Process.Start(vmwareFAQURL);

            }
            catch
            {
            }
        }

        private void pnlVMwareBackup_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                HideToolTipImage();
            }
            catch
            {
            }
        }

        private void picToolTip_Click(object sender, EventArgs e)
        {
            try
            {
                HideToolTipImage();
            }
            catch
            {
            }
        }
        #endregion

    }
}
