using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UserControls;
using CustomButton = UserControls.CustomButton;
using IDComponent.Utility;
using IDComponent.TCP;
using IDComponent.AdvanceBackup.HyperV;
using IDComponent.AppResource;
using UserControls.Utility;
using IDComponent.Localization;
using AdvanceBackup.VMware;
using System.IO;
using System.Text;
using System.Globalization;

namespace AdvanceBackup.HyperV
{
    public partial class HyperVControl : UserControl
    {
        /// <summary>
        /// Destination mode chosen by the radio buttons; LocalBackup selects the backup set named
        /// hyperVBkset with "[Local]" appended, and the other values use hyperVBkset itself.
        /// </summary>
        private enum BackupType
        {
            OnlineBackup,
            LocalBackup,
            Both
        }

        /// <summary>
        /// Same signature as Instance_MessageReceived, so that the handler can pass itself to
        /// Control.Invoke when a message arrives on a thread other than the UI thread.
        /// </summary>
        public delegate void ParameterizedMethodInvoker(object param, TCPMessage message);

        /// <summary>
        /// One line of the restore summary: the machine name plus the success flag and error text
        /// copied from the control's fields right after RestoreHyperV returns for that machine.
        /// </summary>
        private struct RestoreDetails
        {
            public string vmName;
            public bool bSuccess;
            public string sError;
        }

        /// <summary>
        /// Folder name read from the resource table; the restore folder browser accepts a path only
        /// when its last segment equals this value, and the value is also formatted into the browse
        /// caption and prompts.
        /// </summary>
        string IBIDHYPERVDATA;
        /// <summary>
        /// Base name of the Hyper-V backup set. The local mode uses it with "[Local]" appended, so
        /// the two modes keep separate set entries and separate _bkpdata.txt files.
        /// </summary>
        String hyperVBkset;
        /// <summary>
        /// Set to false by RestoreHyperV before it sends the restore command and to true when a
        /// HyperVRestoreResult response arrives; the wait loop in RestoreHyperV stops on this flag,
        /// on the status file appearing, or on IsRestoreInProgress turning false.
        /// </summary>
        bool isFinished;
        private BackupType BackupTypeValue;
        /// <summary>
        /// Created in Launch; the message handler, both tree fill methods, UpdateTreeView,
        /// ResetTreeView, the online-mode radio handler and the network branch of Restore use this
        /// field, so they depend on Launch having run first. Other methods build their own local
        /// Util instances.
        /// </summary>
        private Util objUtil;
        /// <summary>
        /// Set by chkSelectAll_Click right before it changes a node, so that the AfterCheck raised
        /// by that change returns early instead of recomputing the select-all box.
        /// </summary>
        private bool chkBoxclicked;
        /// <summary>
        /// Names read from the resource table in the constructor and passed as folder, file and
        /// section arguments to the profile reads and writes below, such as those for the
        /// HyperVConfig, PortableDrive and HyperVLocalEnc keys.
        /// </summary>
        private string IBWINIDRIVEINI = string.Empty,
            IBWINSERVERINI = string.Empty,
            ELMERAIDRIVE = string.Empty, 
            IBCOMMON = string.Empty;
        
        /// <summary>
        /// The resource names are read once here, and the tree set-up runs before Launch, so the
        /// hidden ID column and the AfterCheck hook exist before any VM list is loaded.
        /// </summary>
        public HyperVControl()
        {
          
            InitializeComponent();
           
            lblServerName.Text = Environment.MachineName;
            IBIDHYPERVDATA = ResourceDictionary.Resources.GetResource("IBIDHYPERVDATA");
            hyperVBkset = ResourceDictionary.Resources.GetResource("IBIDHYPERVBKSET");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            // Controls are re-rendered through the localization utility only when the chosen
            // language is not "en-US"; the English texts come from the designer.
            if (LocalizationResourceManager.Instance.UserChosenLanguage != "en-US")
            {
                LocalizationUtility.RenderControls(this);
            }
            treeListViewCtrl1.TreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            // Adds a zero-width "ID" column to the backup tree; Launch later titles the fourth
            // column "ID", while the VM ID itself travels in each VM node's tag at index 2.
            treeListViewCtrl1.ListView.Columns.Add("ID", 0);
            // Level-1 nodes are the virtual hard disk entries under each VM, so only the machines
            // themselves get check boxes; the restore tree is set up the same way below.
            treeListViewCtrl1.HideCheckboxForNodeLevel(1);
            // Keeps chkSelectAll in step when VMs are checked or unchecked, whether by the user or
            // by code such as the backup-set matching in the message handler.
            treeListViewCtrl1.TreeView.AfterCheck += TreeView_AfterCheck;
            treeListViewCtrlRestore.TreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            // Restore tree column widths start at 300 and 450 with the third column hidden at
            // zero; HyperVControl_Resize later rescales the first two to 40 and 60 percent and
            // leaves the third at zero.
            treeListViewCtrlRestore.ListView.Columns[0].Width = 300;
            treeListViewCtrlRestore.ListView.Columns[1].Width = 450;
            treeListViewCtrlRestore.ListView.Columns[2].Width = 0;
            treeListViewCtrlRestore.HideCheckboxForNodeLevel(1);
        }

        /// <summary>
        /// Handles every message from the service connection; messages that are not
        /// AdvanceBackupResponse are ignored, and only the DetailsForHyperV and HyperVRestoreResult
        /// commands are acted on.
        /// </summary>
        void Instance_MessageReceived(object sender, TCPMessage message)
        {
            // TCP messages can arrive on a worker thread, so the call is re-sent through Invoke,
            // which blocks that thread until the UI thread has run the handler. While
            // RestoreHyperV is waiting, its Application.DoEvents calls let this marshalled call
            // run.
            if (this.InvokeRequired)
            {
                this.Invoke(new ParameterizedMethodInvoker(Instance_MessageReceived), new object[] { sender, message });
            }
            else
            {
                if (message is AdvanceBackupResponse)
                {
                    // Any response, whatever its command, raises StopServicePolling with "0"; the
                    // senders raise it with "1" when a request goes out.
                    if (this.StopServicePolling != null)
                    {
                        StopServicePolling(this, new Util.StatusEventArgs("0"));
                    }
                    AdvanceBackupResponse advanceBackupResponse = message as AdvanceBackupResponse;
                    switch (advanceBackupResponse.CommandType)
                    {
                        // Reply to the HyperVList request sent by GetVMMachinesListFromService. A
                        // failed, missing or empty list leaves the tree as it is and skips the
                        // backup-set matching.
                        case AdvanceCommands.DetailsForHyperV:
                            // The wait cursor set when the request was sent is cleared here
                            // whether or not the list arrived.
                            Cursor = Cursors.Default;
                            bool backupsetSelectAll = false;
                            if (advanceBackupResponse.IsSuccess &&
                                advanceBackupResponse.Response != null &&
                                advanceBackupResponse.Response is List<VMDetails>)
                            {
                                List<VMDetails> vmDetailsList = advanceBackupResponse.Response as List<VMDetails>;
                                if (vmDetailsList != null && vmDetailsList.Count > 0)
                                {
                                    FillHyperVBackupListTree(vmDetailsList);
                                    // sConfig now holds the Config value of the last machine
                                    // filled into the tree, or is empty; it is stored under the
                                    // HyperVConfig key, with "0" written when empty, and the
                                    // local-mode handler reads that key back to decide on the
                                    // version notice.
                                    if (string.IsNullOrEmpty(this.sConfig))
                                    {
                                        this.objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "HyperVConfig", "0");
                                    }
                                    else
                                    {
                                        this.objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "HyperVConfig", this.sConfig.ToString());
                                    }

                                    // The lines follow the layout written by SaveBackupSet:
                                    // destination path, select-all flag, config value, then one
                                    // line per checked machine holding its name, an empty field
                                    // and its VM ID separated by backspace characters. Index 1 is
                                    // therefore the select-all flag, read whenever the list is not
                                    // empty.
                                    List<string> backupSelectedVMs = ReadBackupSetData();
                                    if (backupSelectedVMs.Count > 0)
                                    {
                                        if (backupSelectedVMs[1].ToString() == Constants.SELECTALLTRUE)
                                        {
                                            chkSelectAll.Checked = backupsetSelectAll = true;
                                        }

                                        foreach (TreeNode node in treeListViewCtrl1.TreeView.Nodes)
                                        {
                                            try
                                            {
                                                // With the select-all flag every top-level node is
                                                // checked; each assignment raises
                                                // TreeView_AfterCheck, which ends with chkSelectAll
                                                // checked.
                                                if (backupsetSelectAll)
                                                {
                                                    node.Checked = true;
                                                }
                                                else
                                                {
                                                    foreach (string backupTargets in backupSelectedVMs)
                                                    {
                                                        try
                                                        {
                                                            // Each line is split on the backspace separator and
                                                            // its first field compared with the node text, so
                                                            // matching here is by VM name. For a saved line of
                                                            // "VM1", an empty field and "ID1" the first field is
                                                            // "VM1"; the header lines take part too and match a
                                                            // node only if a machine has exactly that text as
                                                            // its name.
                                                            string[] nameAndVMIDfromBkpset = backupTargets.Split(new char[] { '\b' });
                                                            if ((!string.IsNullOrEmpty(nameAndVMIDfromBkpset[0])) && nameAndVMIDfromBkpset[0].ToString() == node.Text.ToString())
                                                            {
                                                                node.Checked = true;
                                                            }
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
                                    }


                                }
                            }
                            break;

                        // Sent by the service when a restore ends; the values stored here are read
                        // by Restore after RestoreHyperV returns, unless RestoreHyperV replaces
                        // them from the status file.
                        case AdvanceCommands.HyperVRestoreResult:
                            if (advanceBackupResponse != null)
                            {
                                // Setting isFinished ends the polling loop in RestoreHyperV on its
                                // next pass.
                                isFinished = true;
                                this.bRestoreSuccess = advanceBackupResponse.IsSuccess;
                                this.strRestoreErrorMsg = advanceBackupResponse.ErrorMessage;
                            }
                            break;
                    }

                }

            }

        }
        #region HyperVBackup
        /// <summary>
        /// Entry point for both panels: IsBackup picks the backup panel, otherwise the restore
        /// panel; IsFromLocalBackup starts the backup panel in local mode. Returns false when
        /// Hyper-V is not detected or an exception is traced, true otherwise. ApplicationDetails
        /// must already be set.
        /// </summary>
        public bool Launch(bool IsBackup, bool IsFromLocalBackup)
        {
            // objUtil is created before anything else because the catch block at the end and
            // several helpers use this field.
            this.objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
           
            // Each call adds another subscription to both events; Reset removes one of each, since
            // delegate removal matches on the same target and method.
            TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);
            TCPClientWrapper.Instance.ServerStopped += new EventHandler<System.EventArgs>(Instance_ServerStopped);

            try
            {
                // Hyper-V is looked for under two namespace paths, root\virtualization and
                // root\virtualization\v2; the page opens if either check succeeds, otherwise a
                // message is shown and false returned.
                if (!IDComponent.AdvanceBackup.HyperV.HyperVUtil.CheckIsHyperVInstalled("\\root\\virtualization")
                    && !IDComponent.AdvanceBackup.HyperV.HyperVUtil.CheckIsHyperVInstalled("\\root\\virtualization\\v2"))
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("HYPERV_NOT_INSTALLLED"));
                    return false;
                }

                try
                {
                    // Column titles are set inside their own try so that a missing column or
                    // localization string does not stop the launch.
                    treeListViewCtrl1.Columns[0].Text = LocalizationUtility.GetLocalizationString("DISKIMAGE_LV_COL_NAME");
                    treeListViewCtrl1.Columns[1].Text = LocalizationUtility.GetLocalizationString("LVW_COL_STATE");
                    treeListViewCtrl1.Columns[2].Text = "Size";
                    treeListViewCtrl1.Columns[3].Text = "ID";
                    treeListViewCtrlRestore.Columns[0].Text = LocalizationUtility.GetLocalizationString("DISKIMAGE_LV_COL_NAME");
                    treeListViewCtrlRestore.Columns[1].Text = LocalizationUtility.GetLocalizationString("LVW_COL_IDENTIFIER");
                    treeListViewCtrlRestore.Columns[2].Text = string.Empty;
                }
                catch
                {
                }

                // Static paths on HyperVUtil are set here, before any of its restore helpers run
                // from this control.
                IDComponent.AdvanceBackup.HyperV.HyperVUtil.strAppDataPath = this.ApplicationDetails.AppDataPath;
                IDComponent.AdvanceBackup.HyperV.HyperVUtil.strExePath = this.ApplicationDetails.ExePath;
                if (IsBackup)
                {
                    string s = string.Empty;
                    // ACCTYPE and DATACENTER come from the per-user profile under AppDataPath,
                    // IBCOMMON and the trimmed user name. An ACCTYPE of exactly "IBWIN", or a
                    // DATACENTER that equals "privatecloud" after lowercasing, hides the
                    // online/local choice.
                    this.objUtil.ReadUserProfile(this.ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref s);
                    string datacenterType = string.Empty;
                    this.objUtil.ReadUserProfile(this.ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref datacenterType);
                    // With the options panel hidden the server label moves to 20 pixels under the
                    // title and the tree to 20 pixels under the label; otherwise the panel sits 12
                    // pixels under the title and the label and tree follow it.
                    if (s == "IBWIN" || datacenterType.ToLowerInvariant() == "privatecloud")
                    {
                        this.pnlBackupOptions.Hide();
                        lblServer.Top = lblServerName.Top = lblHyperVBackup.Bottom + 20;
                        treeListViewCtrl1.Top = lblServer.Bottom + 20;
                    }
                    else
                    {
                        this.pnlBackupOptions.Show();
                        this.pnlBackupOptions.Top = lblHyperVBackup.Bottom + 12;
                        lblServer.Top = lblServerName.Top = this.pnlBackupOptions.Bottom + 13;
                        treeListViewCtrl1.Top = lblServer.Bottom + 7;
                    }

                    // The tree is emptied before the request so that only the reply handled in
                    // Instance_MessageReceived can fill it; the call returns at once and the list
                    // arrives asynchronously.
                    this.treeListViewCtrl1.TreeView.Nodes.Clear();
                    this.GetVMMachinesListFromService();

                    this.pnlHypRestore.Visible = false;
                    this.pnlHypBackup.Visible = true;
                    this.pnlHypBackup.BringToFront();
                    // Save and Delete stay hidden unless the saved backup sets read below include
                    // hyperVBkset.
                    this.btnSaveBkpset.Visible = false;
                    this.btnDeleteBkpset.Visible = false;
                    // The horizontal layout chains each control after the previous one: the help
                    // icon 4 pixels right of the online radio, the local radio 105 pixels further,
                    // then the encryption combo and its help icon.
                    this.pictOnlineBkpHelp.Left = this.rbOnlineBkp.Right + 4;
                    this.rbLocalBkp.Left = this.pictOnlineBkpHelp.Right + 105;
                    this.cmbLocalEncrypt.Left = this.rbLocalBkp.Right + 4;
                    this.pictLocalBkpHelp.Left = this.cmbLocalEncrypt.Right + 4;
                    // Index 1 is "Encrypt local backup data". Assigning it raises
                    // cmbLocalEncrypt_SelectedIndexChanged when the index changes, which clears
                    // the path box and enables the browse button before the mode is chosen below.
                    this.cmbLocalEncrypt.SelectedIndex = 1;

                    // The path box is stretched between its label and the browse button with
                    // 5-pixel gaps, and the browse and Schedule Now buttons are right-aligned with
                    // the options panel.
                    this.txtTempPathBkp.Left = this.lblLocalBkpPath.Right + 5;
                    this.btnBrowsePath.Left = this.pnlBackupOptions.Right - this.btnBrowsePath.Width;
                    this.txtTempPathBkp.Width = this.btnBrowsePath.Left - this.txtTempPathBkp.Left - 5;
                    this.btnSaveBkpset.Left = this.pnlBackupOptions.Left;
                    this.btnDeleteBkpset.Left = this.btnSaveBkpset.Right + 5;
                    this.btnScheduleNow.Left = this.pnlBackupOptions.Right - this.btnScheduleNow.Width;
                    this.chkSelectAll.Location = new Point(this.treeListViewCtrl1.Left, this.treeListViewCtrl1.Bottom + 3);
                    this.lblServerName.Left = lblServer.Right + 2;
                    // Checking a radio button raises its CheckedChanged handler when the state
                    // changes, which sets the label, path and tree for that mode; UpdateTreeView
                    // is then called for the same mode as well.
                    if (!IsFromLocalBackup)
                    {
                        this.rbOnlineBkp.Checked = true;
                        UpdateTreeView(BackupType.OnlineBackup);
                    }
                    else
                    {
                        this.rbLocalBkp.Checked = true;
                        string driveLetter = string.Empty;
                        // The PortableDrive value is cut to its first character, so a stored "E:\"
                        // or "E" both give the path "E:\", and browsing is disabled.
                        this.objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref driveLetter);
                        if (driveLetter.Length > 0)
                        {
                            driveLetter = driveLetter[0].ToString();
                            this.txtTempPathBkp.Text = driveLetter + ":\\";
                            this.btnBrowsePath.Enabled = false;
                            this.btnBrowsePath.Enabled = false;
                        }
                        UpdateTreeView(BackupType.LocalBackup);
                    }

                    List<string> backupLists = new List<string>();
                    // The backup-set names are read for the Hyper-V set type; Save and Delete are
                    // shown only when the list holds the exact name hyperVBkset.
                    Int32 isLocalBackup = Convert.ToInt32(BackupSetType.HyperV);
                    this.objUtil.ReadXMLBackupset(ApplicationDetails.UserName, ref backupLists, isLocalBackup);
                    if (backupLists.Count > 0 && backupLists.Contains(hyperVBkset))
                    {
                        btnSaveBkpset.Visible = true;
                        btnDeleteBkpset.Visible = true;
                    }



                    // Save and Delete are aligned vertically with Schedule Now, whose Top follows
                    // from its bottom anchor.
                    this.btnSaveBkpset.Top = this.btnDeleteBkpset.Top = btnScheduleNow.Top;

                }
                else
                {
                    // Restore mode hides the backup panel; the browse and Restore buttons are
                    // right-aligned with the restore tree and the folder box fills the space
                    // between its label and the browse button.
                    this.pnlHypBackup.Visible = false;
                    this.pnlHypRestore.Visible = true;
                    this.pnlHypRestore.BringToFront();
                    this.btnBrowseHypFolder.Left = this.treeListViewCtrlRestore.Right - this.btnBrowseHypFolder.Width;
                    this.txtBackupDir.Left = this.LBLSELFOLDER.Right + 5;
                    this.txtBackupDir.Width = this.btnBrowseHypFolder.Left - this.txtBackupDir.Left - 5;
                    this.btnResore.Left = this.treeListViewCtrlRestore.Right - this.btnResore.Width;
                }
                // Both handlers are called directly because CheckedChanged is raised only on a
                // change; each does its work only when its own radio button is checked, so the
                // checked one reapplies the label, path, tree and version notice for the current
                // mode. This also runs in restore mode, where the hidden backup tree is updated.
                rbOnlineBackup_CheckedChanged(null, null);
                rbLocalBackup_CheckedChanged(null, null);
            }
            catch (Exception ex)
            {
                // Failures are traced through objUtil and reported to the caller as false.
                this.objUtil.Write_Trace("Error in HyperVControls.Launch : " + ex.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Re-applies the saved selection for the given mode: it clears all checks, locates the
        /// mode's backup-set file, and checks each VM whose ID appears in any line of that file,
        /// along with its disk nodes. If the file has a first line, it becomes the destination
        /// path.
        /// </summary>
        private void UpdateTreeView(BackupType type)
        {
            try
            {
                string driveLetter = string.Empty;
                this.ResetTreeView();
                // For the local mode the set name gets "[Local]", so switching modes reads a
                // different _bkpdata.txt file.
                string bkpsetFileName = type == HyperVControl.BackupType.LocalBackup ? this.hyperVBkset + "[Local]" : this.hyperVBkset;
                string backupsetFile = this.objUtil.GetBackupsetFilename(bkpsetFileName, ApplicationDetails.UserName, false);
                if (!string.IsNullOrEmpty(backupsetFile))
                {

                    string data = string.Empty;
                    // The data file lives in AppDataPath\IBCOMMON\<user name>\ and is named after
                    // the backup-set file name with "_bkpdata.txt" appended.
                    if (this.objUtil.Read_File(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, "IBCOMMON", ApplicationDetails.UserName), backupsetFile + "_bkpdata.txt", ref data))
                    {
                        string[] vmInfoArray = data.Trim().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        if (vmInfoArray.Length != 0)
                        {
                            // The first line is the destination path saved by SaveBackupSet; it is
                            // shown in the path box once the loop is done.
                            driveLetter = vmInfoArray[0];
                            foreach (string vmInfo in vmInfoArray)
                            {
                                try
                                {
                                    // Matching here is by VM ID: a line of "VM1", an empty field
                                    // and "ID1" splits into three fields, and the node whose tag
                                    // holds "ID1" at index 2 is checked. The header lines are
                                    // split too but match only if one of their fields equals a VM
                                    // ID.
                                    string[] vmAndVHDArray = vmInfo.Split('\b');
                                    foreach (TreeNode node in treeListViewCtrl1.TreeView.Nodes)
                                    {
                                        try
                                        {
                                            string[] tempNodeTag = null;
                                            if (node.Tag != null && node.Tag is string[])
                                            {
                                                tempNodeTag = node.Tag as string[];
                                            }
                                            // VM nodes carry the three-element tag from
                                            // FillHyperVBackupListTree; a node without a
                                            // string-array tag ends in the empty catch and is
                                            // skipped.
                                            if (tempNodeTag.Length > 1)
                                            {
                                                string vmID = tempNodeTag[2];
                                                if (vmAndVHDArray.Contains(vmID))
                                                {
                                                    // Checking the VM also checks its disk nodes so the
                                                    // whole machine appears selected; the break stops
                                                    // the node search after the first match for this
                                                    // line.
                                                    node.Checked = true;
                                                    foreach (TreeNode childNode in node.Nodes)
                                                    {
                                                        childNode.Checked = true;
                                                    }
                                                    break;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }

                    }
                }

                // An empty result leaves the current path box text unchanged, for example the
                // portable drive path set by Launch.
                if (!string.IsNullOrEmpty(driveLetter))
                {
                    this.txtTempPathBkp.Text = driveLetter;
                }


            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace(this.objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Unchecks every VM and disk node of the backup tree; each node has its own try so one
        /// failure does not stop the rest.
        /// </summary>
        private void ResetTreeView()
        {
            try
            {
                foreach (TreeNode node in treeListViewCtrl1.TreeView.Nodes)
                {
                    try
                    {
                        node.Checked = false;
                        foreach (TreeNode childNode in node.Nodes)
                        {
                            childNode.Checked = false;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace(this.objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Supplies AppDataPath, ExePath and UserName to Launch and to the helpers that read or
        /// write files; it must be set before Launch.
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }

        /// <summary>
        /// Error text of the last RestoreHyperV call, from the service response or from the status
        /// file; Restore copies it into the summary.
        /// </summary>
        public string strRestoreErrorMsg { get; set; }

        /// <summary>
        /// Outcome of the last RestoreHyperV call; reset to false before each restore command is
        /// sent.
        /// </summary>
        public bool bRestoreSuccess { get; set; }

        /// <summary>
        /// Config value of the VM list, taken from the last machine filled into the tree; it is
        /// stored under HyperVConfig and as the third line of _bkpdata.txt, with "0" used when
        /// empty.
        /// </summary>
        public string sConfig { get; set; }

        /// <summary>
        /// This fills the entire tree with the VMs and their virtual hard disks
        /// </summary>
        /// <param name="vmDetailsList"></param>
        private void FillHyperVBackupListTree(List<VMDetails> vmDetailsList)
        {
            try
            {
                // Machines are sorted by name before nodes are added, so both the tree order and
                // the final sConfig value follow that ordering.
                List<VMDetails> sortedList = vmDetailsList.OrderBy(x => x.Name).ToList();
                this.objUtil.Write_Trace("Entered HyperV.FillVMBackupListTree.");
                this.treeListViewCtrl1.TreeView.Nodes.Clear();

                foreach (VMDetails virtualMachine in sortedList)
                {
                    try
                    {
                        // Overwritten for each machine, so the value that remains is that of the
                        // last machine in name order.
                        sConfig = virtualMachine.Config;
                        TreeNode vmNode = new TreeNode(virtualMachine.Name);
                        // Tag layout for VM nodes: state, empty size, VM ID. SaveBackupSet and
                        // UpdateTreeView read the VM ID from index 2.
                        vmNode.Tag = new string[] { virtualMachine.State, string.Empty, virtualMachine.VMID };

                        // VHDFilePath holds the disk paths separated by commas;
                        // "C:\VMs\a.vhdx,C:\VMs\b.vhdx" gives child nodes "a.vhdx" and "b.vhdx".
                        // An empty VHDFilePath still yields one empty entry, which is traced
                        // below.
                        foreach (string vhdfile in virtualMachine.VHDFilePath.Split(','))
                        {
                            try
                            {
                                TreeNode vhdFileNode = new TreeNode(Path.GetFileName(vhdfile));
                                string size = string.Empty;
                                string strDummy = string.Empty;
                                try
                                {
                                    if(string.IsNullOrEmpty(vhdfile)) {
                                        objUtil.Write_Trace("HyperVControl.FillHyperVBackupListTree - vhdx is empty string.");
                                    }
                                    // The size is first requested from the disk info call; its
                                    // exceptions are swallowed and leave the size empty.
                                    Hyperv.vmbackup.GetVirtualHardDiskInfo(vhdfile, ref size, ref strDummy);
                                    objUtil.Write_Trace("HyperVControl.FillHyperVBackupListTree - vhdx: " + vhdfile + " size: " + size + " strDummy: " + strDummy);
                                }
                                catch {
                                }
                                
                                // A non-empty size string is parsed as a 64-bit number and
                                // formatted by FormatSizeWithCulture; otherwise the file length is
                                // used when the path exists, and if neither works the size column
                                // stays empty. A size string that is not a number throws and drops
                                // this disk node through the catch below.
                                if (!string.IsNullOrEmpty(size))
                                {
                                    size = Util.FormatSizeWithCulture(Convert.ToInt64(size));
                                    
                                }
                                else if (File.Exists(vhdfile))
                                {
                                    FileInfo file = new FileInfo(vhdfile);
                                    size = Util.FormatSizeWithCulture(file.Length);
                                }

                                // Disk node tag: empty state, formatted size, empty ID, the same
                                // three-slot layout as the VM tag so the list columns line up.
                                vhdFileNode.Tag = new string[] { string.Empty, size,string.Empty };
                                vmNode.Nodes.Add(vhdFileNode);
                            }
                            catch
                            { 
                            }
                        }
                        this.treeListViewCtrl1.TreeView.Nodes.Add(vmNode);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                UserControls.MessageBoxForm.Show(ex.Message.ToString());
                this.objUtil.Write_Trace(this.objUtil.FormatExceptionData(ex));
            }
            this.objUtil.Write_Trace("Return from HyperVControl.FillVMBackupListTree.");
        }

        /// <summary>
        /// This fills the restore tree with the backed up VMs and their virtual hard disks
        /// </summary>
        /// <param name="vmDetailsList"></param>
        /// <param name="strSelectedPath"></param>
        private void FillHyperVRestoreListTree(List<VMBackupInfo> vmDetailsList,string strSelectedPath)
        {
            try
            {
                // bIsNew is true when the disk names come from Hypervbackup.ini and false when
                // they come from a directory scan; the first source gives names relative to the VM
                // folder, the second full paths.
                bool bIsNew = true;
                this.objUtil.Write_Trace("Entered HyperV.FillHyperVRestoreListTree.");
                this.treeListViewCtrlRestore.TreeView.Nodes.Clear();
                foreach (VMBackupInfo virtualMachine in vmDetailsList)
                {
                    try
                    {
                        bIsNew = true;
                        TreeNode vmNode = new TreeNode(virtualMachine.Name);
                        // Restore VM tag: VM ID, then an empty slot. btnResore_Click builds each
                        // restore row from index 0.
                        vmNode.Tag = new string[] { virtualMachine.VMID, string.Empty };

                        //Getting list of vhd's inside the path
                        string sRstFileNames = string.Empty;
                        // Each VM's backup lives in a folder named "<name>_<VMID>" under the
                        // selected path; for "VM1" and "ID1" under "D:\X" this is "D:\X\VM1_ID1\".
                        string sPath = strSelectedPath + "\\" + virtualMachine.Name + "_" + virtualMachine.VMID + "\\";
                        // The list key in the Allvhds section holds disk names separated by the
                        // 0x06 control character; empty entries are dropped by the split.
                        this.objUtil.ReadUserProfile(sPath, "Hypervbackup.ini", "Allvhds", "list", ref sRstFileNames);
                        List<string> fileListInsideVMPath = sRstFileNames.Trim().Split(new char[] { '\x06' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        // Without that list the VM folder is searched recursively for "*.vhd*"
                        // files. If the folder cannot be read, the error is shown and this machine
                        // is left out of the tree.
                        if (string.IsNullOrEmpty(sRstFileNames))
                        {
                            try
                            {
                                fileListInsideVMPath = new List<string>(Directory.EnumerateFiles(strSelectedPath + "\\" + virtualMachine.Name + "_" + virtualMachine.VMID, "*.vhd*", SearchOption.AllDirectories));
                            }
                            catch (Exception ex)
                            {
                                UserControls.MessageBoxForm.Show(ex.Message.ToString());
                                this.objUtil.Write_Trace(this.objUtil.FormatExceptionData(ex));
                                continue;
                            }
                            bIsNew = false;

                        }
                        foreach (string vhdfile in fileListInsideVMPath)
                        {
                            try
                            {
                                string vhdfileName = string.Empty;
                                // Listed names are used as they stand, while scanned paths are
                                // reduced to their file names.
                                if(bIsNew) {
                                    vhdfileName = vhdfile;
                                }
                                else {
                                    vhdfileName = Path.GetFileName(vhdfile);
                                }                       
                                // Only names ending in ".vhd" or ".vhdx", compared
                                // case-insensitively after trimming, become nodes; the "*.vhd*"
                                // search can also return other extensions starting with ".vhd",
                                // which are dropped here.
                                if (vhdfileName.Trim().ToLower().EndsWith(".vhdx") || vhdfileName.Trim().ToLower().EndsWith(".vhd"))
                                {
                                    TreeNode vhdFileNode = new TreeNode(Path.GetFileName(vhdfileName));
                                    vhdFileNode.Tag = new string[] { string.Empty, string.Empty };
                                    if(bIsNew) {
                                        // A listed disk is shown only if its file exists in the VM
                                        // folder; scanned disks are added as found.
                                        if( File.Exists( sPath + vhdfileName)) {
                                            vmNode.Nodes.Add(vhdFileNode);
                                        }
                                    }
                                    else {
                                        vmNode.Nodes.Add(vhdFileNode);
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }

                        this.treeListViewCtrlRestore.TreeView.Nodes.Add(vmNode);
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                UserControls.MessageBoxForm.Show(ex.Message.ToString());
                this.objUtil.Write_Trace(this.objUtil.FormatExceptionData(ex));
            }
            this.objUtil.Write_Trace("Return from HyperVControl.FillHyperVRestoreListTree.");
        }

        /// <summary>
        /// This will give the destination path saved in the selected Backup set
        /// </summary>
        /// <param name="backupsetFile"></param>
        /// <returns></returns>
        private string ReadBackupDestinationPath(string backupsetFile)
        {
            // Returns the first line of the given set's _bkpdata.txt, which SaveBackupSet writes
            // as the destination path, or an empty string when the file is missing, empty or
            // cannot be read.
            string data = string.Empty;
            Util objUtil = null;
            string destinationPath = string.Empty;
            try
            {
                objUtil = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                if (objUtil.Read_File(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, "IBCOMMON", ApplicationDetails.UserName), backupsetFile + "_bkpdata.txt", ref data))
                {
                    string[] vmInfoArray = data.Trim().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (vmInfoArray.Length != 0)
                    {
                          destinationPath = vmInfoArray[0];

                    }

                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
            return destinationPath;
        }

        /// <summary>
        /// This will give the lines saved in the Hyper-V Backup set, including the VMs and their VMIDs
        /// </summary>
        /// <returns></returns>
        private List<string> ReadBackupSetData()
        {
            string data = string.Empty;
            Util objUtil = null;
            List<string> vmInfoList = new List<string>();
            try
            {
                objUtil = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                // The set is chosen by the local radio button, not by a parameter, so the result
                // follows whichever mode is checked when the VM list arrives.
                string backupsetFile = objUtil.GetBackupsetFilename(this.rbLocalBkp.Checked ? this.hyperVBkset + "[Local]" : this.hyperVBkset, ApplicationDetails.UserName, false);
                if (!string.IsNullOrEmpty(backupsetFile) && objUtil.Read_File(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, "IBCOMMON", ApplicationDetails.UserName), backupsetFile + "_bkpdata.txt", ref data))
                {
                    // All non-empty lines are returned, header lines included: index 0
                    // destination, 1 select-all flag, 2 config, then one line per saved machine.
                    // On a failed read the list stays empty.
                    vmInfoList = data.Trim().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();


                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
            return vmInfoList;

        }

        /// <summary>
        /// delete the backup selection from the database.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteBkpset_Click(object sender, EventArgs e)
        {
            Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
            try
            {
                // The set to remove follows the local radio button: hyperVBkset with "[Local]" in
                // local mode, hyperVBkset otherwise.
                string bkpsetName= this.hyperVBkset;
                if (this.rbLocalBkp.Checked == true )
                {
                   bkpsetName = this.hyperVBkset + "[Local]";
                }
                else
                {
                    bkpsetName = this.hyperVBkset;
                }
                // Nothing is removed unless the user answers Yes; the set name is inserted into
                // the localized confirmation text.
                if (MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE"), bkpsetName), string.Empty, MessageBoxFormButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }

                // Only after a successful removal are the buttons hidden, the path and checks
                // cleared, RefreshSchedulerScreen raised and the backup job removed.
                if (objUtil.RemoveBackupSet(bkpsetName, IDComponent.Utility.BackupSetType.HyperV, ApplicationDetails.UserName))
                {
                    btnDeleteBkpset.Visible = false;
                    btnSaveBkpset.Visible = false;
                    this.txtTempPathBkp.Text = string.Empty;
                    ResetTreeView();

                    if (this.RefreshSchedulerScreen != null)
                    {
                        this.RefreshSchedulerScreen();
                    }
                    objUtil.RemoveBackupJob(bkpsetName, IDComponent.Utility.BackupSetType.HyperV, ApplicationDetails.UserName);

                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in btnDeleteBkpset_Click. Reason : " + ex.ToString());
            }
        }

        /// <summary>
        /// Save the backup selection to the database.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveBkpset_Click(object sender, EventArgs e)
        {
            // A success message is shown only when SaveBackupSet returns true; its failures either
            // show their own message or return silently.
            if (this.SaveBackupSet())
            {
                UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_SAVE_SUCCESS"));
            }
        }

        /// <summary>
        /// Save the backup selection and schedule the backup job.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnScheduleNow_Click(object sender, EventArgs e)
        {
            // The set is saved first; the scheduler is opened only if saving succeeded and a
            // listener is attached, with the same set name and a local flag matching the radio
            // button.
            if (this.SaveBackupSet() &&
                this.LaunchSchedulerScreen != null)
            {
                this.LaunchSchedulerScreen(new ScheduleEventArgs() 
                { 
                    BackupSet = this.rbLocalBkp.Checked ? this.hyperVBkset + "[Local]" : this.hyperVBkset,
                    IsLocalBackup = this.rbLocalBkp.Checked
                });
            }
        }
 
        /// <summary>
        /// This Saves the VM host and VM selection to DB 
        /// </summary>
        /// <returns></returns>
        private bool SaveBackupSet()
        {
            // Validates the selection and destination, may confirm a network drive mapping, then
            // registers the set name with WriteBackupSetXML and writes the selection to the set's
            // _bkpdata.txt file in Unicode. Returns false after a validation message, a declined
            // dialog or a traced exception.
            Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
            try
            {
                // Each checked top-level VM becomes its name, an empty field and its VM ID joined
                // by backspace characters; the VM ID comes from tag index 2 set by
                // FillHyperVBackupListTree.
                List<string> checkedNodes = (from TreeNode node in treeListViewCtrl1.TreeView.Nodes
                                             where node.Checked
                                             select (node.Text + "\b" + string.Empty + "\b" + (node.Tag as string[])[2])).ToList();
                if (checkedNodes == null || checkedNodes.Count <= 0)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_HYP_SEL_VM_BKP"));
                    return false;
                }
                // The path box is read-only, so it holds a value only if the browse dialog, the
                // portable drive or a saved set filled it.
                if (string.IsNullOrEmpty(this.txtTempPathBkp.Text.Trim()))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_HYP_TMP_LOC_BKP"));
                    this.txtTempPathBkp.Focus();
                    return false;
                }
                if (!Util.IsDriveReady(this.txtTempPathBkp.Text))
                {
                    // The drive-not-ready message shows the first three characters of the path,
                    // for example "D:\" from "D:\Backups".
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), this.txtTempPathBkp.Text.ToString().Substring(0, 3)), this.ELMERAIDRIVE);
                    return false;
                }

                string strTempLocation = this.txtTempPathBkp.Text.Trim();
                string driveName = this.txtTempPathBkp.Text.Trim();
                // The drive comes from the first character, so "D:\Backups" gives a DriveInfo for
                // "D".
                string driveLetter = driveName[0].ToString();
                DriveInfo drive = new DriveInfo(driveLetter);

                // For a mapped network drive the letter is resolved to its UNC path, and saving
                // stops with a message if that fails. The mapping dialog then runs with its
                // polling events forwarded while open; any result other than OK cancels the save.
                if (drive.DriveType == DriveType.Network)
                {
                    string uncPath = objUtil.LetterToUNCPath(driveLetter);
                    if (string.IsNullOrEmpty(uncPath.Trim()))
                    {
                        MessageBoxForm.Show("Unable to get the UNC path for destination drive: " + driveLetter);
                        return false;
                    }
                    DiskImageMapDetails mapDriveDetails = new DiskImageMapDetails(driveLetter, uncPath);
                    mapDriveDetails.StopServicePolling += new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    DialogResult drResult = mapDriveDetails.ShowDialog();
                    mapDriveDetails.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    if (drResult != DialogResult.OK)
                    {
                        return false;
                    }

                }

                // The destination folder is created when missing; a failure here reaches the catch
                // and returns false.
                if (!Directory.Exists(strTempLocation))
                {
                    Directory.CreateDirectory(strTempLocation);
                }
                // An empty config becomes "0" so the third line of the data file is not empty.
                if (string.IsNullOrEmpty(this.sConfig))
                {
                    this.sConfig = "0";
                }
                string sSelectAll = (this.chkSelectAll.Checked == true) ? Constants.SELECTALLTRUE : Constants.SELECTALLFALSE;
                // For path "D:\HV", select-all unchecked, config "0" and one checked machine "VM1"
                // with ID "ID1", the lines are "D:\HV", the SELECTALLFALSE constant, "0" and the
                // VM1 line, joined by CRLF. ReadBackupSetData, UpdateTreeView and the message
                // handler rely on this order.
                string sBkpInfo = strTempLocation + "\r\n" + sSelectAll + "\r\n" + sConfig + "\r\n" + string.Join("\r\n", checkedNodes.ToArray());
                string strbkpSetName = hyperVBkset;

                if (this.rbLocalBkp.Checked)
                {
                    // In local mode with index 1 ("Encrypt local backup data") the user must
                    // confirm encryption; answering No returns false without writing anything.
                    if (this.cmbLocalEncrypt.SelectedIndex == 1 &&
                        MessageBoxForm.Show("Would you like to encrypt the local backup data?", MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                    strbkpSetName = hyperVBkset + "[Local]";
                    // The encryption choice is stored as the combo index under HyperVLocalEnc
                    // before the set is written: 0 for no encryption, 1 for encryption.
                    objUtil.WriteUserProfile(this.ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "HyperVLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                }
                else
                {
                    strbkpSetName = this.hyperVBkset;
                }

                // The set name is registered before its data file is written; if registration
                // fails, the data file is not touched.
                bool bBackupSetFile = objUtil.WriteBackupSetXML(strbkpSetName, ApplicationDetails.UserName, IDComponent.Utility.BackupSetType.HyperV);
                if (bBackupSetFile == false)
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_ERROR"));
                    return false;
                }
                else
                {
                    string selectedFile = objUtil.GetBackupsetFilename(strbkpSetName, ApplicationDetails.UserName, false);
                    // The selection is written in Unicode to the data file under
                    // AppDataPath\IBCOMMON\<user name>\; a write failure shows the generic
                    // backup-set error and returns false.
                    if (!objUtil.WriteFile(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, "IBCOMMON", ApplicationDetails.UserName), selectedFile + "_bkpdata.txt", sBkpInfo, System.Text.Encoding.Unicode))
                    {
                        UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_ERROR"));
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SaveBackupSet. Reason : " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Passes the service polling status of the map drive dialog on to the listeners.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void MapDriveDetails_StopServicePolling(object sender, Util.StatusEventArgs e)
        {
            // Re-raises the map dialog's polling status through this control's own
            // StopServicePolling event, with this control as sender.
            if (this.StopServicePolling != null)
            {
                this.StopServicePolling(this, e);
            }
        }


        /// <summary>
        /// This is for folder browsing to set the temp folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowsePath_Click(object sender, EventArgs e)
        {
            LocalFolderBrowseDialog objLocalFolder = new LocalFolderBrowseDialog();
            objLocalFolder.IncludeNetworkDrive = true;
            objLocalFolder.Caption = LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");
            string path = string.Empty;
            Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
            bool isvalidPath = false;
            // The dialog reopens until the user picks a folder with write access; cancelling
            // returns and keeps the old path. An empty selection also reopens the dialog.
            do
            {
                if (objLocalFolder.ShowDialog() == DialogResult.OK)
                {
                    path = objLocalFolder.SelectedFolder;
                    if (!string.IsNullOrEmpty(path))
                    {
                        isvalidPath = objUtil.ChkforWriteAccess_Folder(path);
                        if (!isvalidPath)
                        {
                            MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), path), string.Empty, MessageBoxFormButtons.OK);
                        }
                    }
                }
                else
                {
                    return;
                }

            } while (!(isvalidPath));
            // The path box is set only after a writable folder has been confirmed.
            this.txtTempPathBkp.Text = path;
        }
        #endregion

        #region IControl Members
        /// <summary>
        /// Clears both panels and the in-progress flag, then detaches one subscription of each TCP
        /// handler added by Launch, so later messages stop reaching this control.
        /// </summary>
        public void Reset()
        {
            try
            {
               
                this.txtTempPathBkp.Text = string.Empty;
                this.ResetTreeView();

                this.txtBackupDir.Text = string.Empty;
                this.treeListViewCtrlRestore.TreeView.Nodes.Clear();
                this.IsRestoreInProgress = false;
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                TCPClientWrapper.Instance.ServerStopped -= new EventHandler<System.EventArgs>(Instance_ServerStopped);
            }

            catch (Exception ex)
            {
                Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                objUtil.Write_Trace("Error in Reset : Reason" + ex.ToString());
            }
        }
        #endregion

        #region RestoreHypertV
        /// <summary>
        /// This will browse the path and get the list of VM's available in that path
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowseHypFolder_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFolderBrowseDialog objLocalFolder = new LocalFolderBrowseDialog();
                objLocalFolder.IncludeNetworkDrive = true;
                objLocalFolder.Caption = string.Format(LocalizationUtility.GetLocalizationString("HYPERV_SEL_BKP_DIR"), this.IBIDHYPERVDATA);
                string selectedPath = string.Empty;
                // Loops until the chosen folder's last path segment equals IBIDHYPERVDATA;
                // cancelling returns without changes. The warning is shown when the chosen path
                // does not end with that name.
                do
                {
                    if (objLocalFolder.ShowDialog() == DialogResult.OK)
                    {
                        selectedPath = objLocalFolder.SelectedFolder;
                        if (!(selectedPath.Trim().EndsWith(this.IBIDHYPERVDATA)))
                        {
                            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("HYPERV_SEL_BKP_DIR"), this.IBIDHYPERVDATA));
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                while (selectedPath.Substring(selectedPath.LastIndexOf("\\") + 1) != this.IBIDHYPERVDATA);
                // Restore appends "\Backup" on its own when that subfolder exists, so the box
                // keeps the folder as chosen.
                this.txtBackupDir.Text = selectedPath;

                // A "Backup" subfolder under the chosen folder, when present, is where
                // HyperVMetadata.xml and the per-machine folders are looked for.
                if (Directory.Exists(selectedPath + "\\Backup") )
                {
                    selectedPath += "\\Backup";
                }

                // Without HyperVMetadata.xml the restore tree is left as it was and a message
                // names the expected file.
                if (!File.Exists(selectedPath + "\\HyperVMetadata.xml"))
                {
                    UserControls.MessageBoxForm.Show("File not found: " + selectedPath + "\\HyperVMetadata.xml");
                    return;
                }

                // The parsed machines fill the restore tree; each machine's disks are read from
                // its own "<name>_<VMID>" folder under the same path.
                List<VMBackupInfo> vmList = IDComponent.AdvanceBackup.HyperV.HyperVUtil.ParseHyperVData(selectedPath);
                FillHyperVRestoreListTree(vmList, selectedPath);


            }
            catch (Exception ex)
            {
                Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                objUtil.Write_Trace("Error in btnBrowseHypFolder_Click : Reason" + ex.ToString());
            }
        }

        /// <summary>
        /// This will execute the Hyper-V restore screen .
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// </summary>
        private void btnResore_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(this.txtBackupDir.Text.Trim()))
                {
                    UserControls.MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_HYP_SEL_DIR"), this.IBIDHYPERVDATA));
                    this.txtBackupDir.Focus();
                    return;
                }
                // Each checked VM becomes its name and VM ID joined by a backspace character, the
                // ID taken from tag index 0 of the restore node.
                List<string> checkedNodes = (from TreeNode node in treeListViewCtrlRestore.TreeView.Nodes
                                             where node.Checked
                                             select (node.Text + "\b" + (node.Tag as string[])[0])).ToList();
                if (checkedNodes == null || checkedNodes.Count <= 0)
                {
                    UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_HYP_SEL_VM_RST"));
                    return;
                }
                // The user must accept that an existing machine with the same name will be
                // unregistered and deleted before any restore starts.
                if (MessageBoxForm.Show("If a virtual machine with the same name already exists, then that machine will be un-registered and deleted. Do you want to continue?\n\n* Power-off the virtual machine before continuing the restore\n   operation.", MessageBoxFormButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
                // The folder is passed as shown in the box, without the "\Backup" suffix, since
                // Restore adds it.
                Restore(checkedNodes, this.txtBackupDir.Text.Trim());
            }
            catch (Exception ex)
            {
                Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                objUtil.Write_Trace("Error in btnResore_Click : Reason" + ex.ToString());
            }
        }
        /// <summary>
        /// This will restore the selected Hyper-V virtual machines.
        /// </summary>
        private void Restore(List<string> checkedRows, string strBackupDirPath)
        {
            try
            {
                //Added for Email Report for HyperV
                bool bIsEmailReport = false;
                // Marks the restore as running; RestoreHyperV's wait loop checks this flag and
                // Instance_ServerStopped clears it. Each early return below clears it again.
                this.IsRestoreInProgress = true;
                Dictionary<string, string> dict = new Dictionary<string, string>();
                List<RestoreDetails> rstVMStatusList = new List<RestoreDetails>();
                string strBackupDirPathActual = string.Empty;
                if (Directory.Exists(strBackupDirPath + "\\Backup") )
                {
                    strBackupDirPath += "\\Backup";
                }
                // The local form of the path is kept so the Hypervbackup.ini check can fall back
                // to it after the path is turned into a UNC path.
                string strBackupDirPathLocal = strBackupDirPath;
                strBackupDirPathActual = strBackupDirPath;

                // This part was added to handle add server(UNC path).
               
                string mapLetterOfTheActualSource = strBackupDirPath.ToString().Substring(0, 1);
                // Only a path starting with the letter of a network drive is converted; UNC paths
                // and local drives pass through unchanged.
                if (Char.IsLetter(mapLetterOfTheActualSource, 0) && new DriveInfo(mapLetterOfTheActualSource).DriveType == DriveType.Network)
                
                {
                    // The letter is resolved to its UNC share and the rest of the path after "X:"
                    // is appended, so "Z:\Data\Backup" with share "\\host\share" becomes
                    // "\\host\share\Data\Backup". An empty result stops the restore with a
                    // message.
                    string uncPathOfTheActualSource = objUtil.LetterToUNCPath(mapLetterOfTheActualSource);
                                       

                    //Unable to get the UNC path, display error message and exit
                    if (string.IsNullOrEmpty(uncPathOfTheActualSource.Trim()))
                    {
                        UserControls.MessageBoxForm.Show("VMWare Restore: Unable to get the UNC path of the source drive: " + mapLetterOfTheActualSource);
                        this.IsRestoreInProgress = false;
                        return;
                    }

                    //To get the Sub folder path
                    strBackupDirPathActual = uncPathOfTheActualSource + strBackupDirPathActual.Substring(2);

                    objUtil.Write_Trace("VMWareRestore UNC Path - Old: " + strBackupDirPathActual);

                    // The mapping dialog must return OK for the restore to go on; if it reports a
                    // different UNC path, that one replaces the resolved share prefix.
                    DiskImageMapDetails mapDriveDetails = new DiskImageMapDetails(mapLetterOfTheActualSource, uncPathOfTheActualSource);
                    mapDriveDetails.StopServicePolling += new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    DialogResult result = mapDriveDetails.ShowDialog();
                    mapDriveDetails.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(MapDriveDetails_StopServicePolling);
                    if (result != DialogResult.OK)
                    {
                        this.IsRestoreInProgress = false;
                        return;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(mapDriveDetails.UNCPath) && mapDriveDetails.UNCPath != uncPathOfTheActualSource)
                        {
                            //Replace UNC path with UNC path of the mapped drive
                            strBackupDirPathActual = strBackupDirPathActual.Replace(uncPathOfTheActualSource, mapDriveDetails.UNCPath);
                        }

                    }

                    //To make trace data clear
                    objUtil.Write_Trace("HyperVRestore UNC Path: After update: " + strBackupDirPathActual);
                    // From here on the UNC form is used for every machine.
                    strBackupDirPath = strBackupDirPathActual;
                }



                // The restore controls are disabled and the progress label shown for the whole
                // loop; they are re-enabled after all machines, or earlier by
                // Instance_ServerStopped.
                this.btnResore.Enabled = this.treeListViewCtrlRestore.Enabled = this.btnBrowseHypFolder.Enabled = false;
                this.btnResore.Invalidate();
                this.LBLRESTOREPROGHYPERV.Visible = true;
                foreach (string vmInfo in checkedRows)
                {
                    try
                    {
                        RestoreDetails rstVMStatus;
                        rstVMStatus = new RestoreDetails();
                        VMBackupInfo tempVM = new VMBackupInfo();
                        // Empty fields are dropped when splitting, so a row of "VM1" and "ID1"
                        // gives the name and ID; a row without an ID throws on index 1 and is
                        // skipped through the row's catch.
                        string[] vmNamewithVmID = vmInfo.Trim().Split(new char[] { '\b' }, StringSplitOptions.RemoveEmptyEntries);
                        tempVM.Name = vmNamewithVmID[0];
                        tempVM.VMID = vmNamewithVmID[1];
                        tempVM.VHDFile = "";




                        // The metadata file handed to the restore is IBHypMetadata.xml inside the
                        // machine's "<name>_<VMID>" folder.
                        tempVM.MetaDataFile = strBackupDirPath + "\\" + tempVM.Name + "_" + tempVM.VMID + "\\IBHypMetadata.xml";

                        Util objValue = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                        objValue.Write_Trace("strBackupDirPath :" + strBackupDirPath);
                        objValue.Write_Trace("Resore ini path: "  + strBackupDirPath + "\\" + tempVM.Name + "_" + tempVM.VMID + "\\Hypervbackup.ini");
                        // Hypervbackup.ini is looked for in the UNC form first and then in the
                        // local form; finding it in either switches the final message to the
                        // per-machine summary. Once set, bIsEmailReport stays true for the
                        // remaining rows.
                        if (File.Exists(strBackupDirPath + "\\" + tempVM.Name + "_" + tempVM.VMID + "\\Hypervbackup.ini"))
                        {
                            objValue.Write_Trace("Resore ini file exists." + strBackupDirPath + "\\" + tempVM.Name + "_" + tempVM.VMID + "\\Hypervbackup.ini");
                            bIsEmailReport = true;
                        }
                        else if (File.Exists(strBackupDirPathLocal + "\\" + tempVM.Name + "_" + tempVM.VMID + "\\Hypervbackup.ini"))
                        {
                            objValue.Write_Trace("Resore ini file exists" + strBackupDirPath + "\\" + tempVM.Name + "_" + tempVM.VMID + "\\Hypervbackup.ini");
                            bIsEmailReport = true;
                        }
                        // Blocks until the status file appears, the service answers or the connection
                        // to it ends. The outcome is then taken from bRestoreSuccess and
                        // strRestoreErrorMsg, not from the return value.
                        RestoreHyperV(tempVM, strBackupDirPath);
                        // In summary mode each machine's result fields are copied right after its
                        // restore; otherwise only the name is recorded.
                        if (bIsEmailReport)
                        {
                            rstVMStatus.vmName = tempVM.Name;
                            rstVMStatus.bSuccess = this.bRestoreSuccess;
                            rstVMStatus.sError = this.strRestoreErrorMsg;
                            rstVMStatusList.Add(rstVMStatus);
                        }
                        else
                        {
                            // VHDFile was set to an empty string above, so the plain finish
                            // message lists each name followed by " - ". A repeated name makes Add
                            // throw after that machine was restored, and the row's catch swallows
                            // it.
                            dict.Add(tempVM.Name, tempVM.VHDFile);
                        }
                    }
                    catch
                    {
                    }
                }
                // Controls are re-enabled and the in-progress flag cleared before the result
                // message is shown.
                this.btnResore.Enabled = this.treeListViewCtrlRestore.Enabled = this.btnBrowseHypFolder.Enabled = true;
                this.btnResore.Invalidate();
                this.IsRestoreInProgress = false;
                this.LBLRESTOREPROGHYPERV.Hide();
                if (bIsEmailReport)
                {
                    string strHypMsg = "Restore completed. Below is the summary details of Virtual machines ";
                    string strTemp = string.Empty;
                    // One summary line per machine: "<name>: Success." when bSuccess, "<name>:
                    // Completed." when the error text contains "Completed", otherwise "<name>:
                    // Failed. Reason: " followed by the error text.
                    if (rstVMStatusList.Count > 0)
                    {
                        foreach (RestoreDetails desItem in rstVMStatusList)
                        {
                            try 
                            {
                                strTemp = strTemp + desItem.vmName;
                                if (desItem.bSuccess)
                                {
                                    strTemp = strTemp + ": Success.";
                                }
                                else
                                {
                                    if (desItem.sError.Contains("Completed"))
                                    {
                                        strTemp = strTemp + ": Completed.";

                                    }
                                    else
                                    {
                                        strTemp = strTemp + ": Failed. Reason: " + desItem.sError;
                                    }
                                }
                                strTemp = strTemp + Environment.NewLine;
                            }
                            catch
                            {
                            }

                        }
                    }
                    UserControls.MessageBoxForm.Show(strHypMsg + "\r\n\n" + strTemp);
                }
                else
                {
                    string resStatus = LocalizationUtility.GetLocalizedMessage("HYPERV_RST_FINISH");
                    // Plain mode joins "name - VHDFile" pairs with CRLF after the localized finish
                    // text.
                    string str = string.Join("\r\n", dict.Select(item => item.Key.Trim() + " - " + item.Value.Trim()).ToArray());
                    UserControls.MessageBoxForm.Show(resStatus + "\r\n " + str);
                }
            }
            catch (Exception ex)
            {
                Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                objUtil.Write_Trace("Error in HyperVControl.Restore : Reason" + ex.ToString());
            }
        }

        /// <summary>
        /// Writes the restore input for the Hyper-V backup executable, asks the service to run it
        /// and waits for the result file.
        /// </summary>
        /// <param name="vmInfo"></param>
        /// <param name="strBackupDirPath"></param>
        /// <returns></returns>
        private bool RestoreHyperV(VMBackupInfo vmInfo, string strBackupDirPath)
        {
            // Drives one machine's restore: clears old status files, writes the input file, sends
            // HyperVRestoreCommand with the quoted executable path, then polls every 500 ms until
            // the status file appears, a result message arrives or IsRestoreInProgress turns
            // false.
            bool bResult = false;
            Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
            try
            {
                string exeFolder = ApplicationDetails.ExePath + "\\";
                string cmdLine = string.Empty;
                string backupDirPath = strBackupDirPath;
                string metaDataFile = string.Empty;
                string exeName = string.Empty;
                string restoreSwitch = string.Empty;
                string inputData;
                // commonPath joins AppDataPath and "IBCOMMON" with no separator, so AppDataPath is
                // expected to end with a backslash; hypvrest.txt is looked for in this folder.
                string commonPath = string.Format("{0}{1}", ApplicationDetails.AppDataPath, "IBCOMMON");
                string errorFile = string.Format("{0}{1}\\{2}", ApplicationDetails.AppDataPath, "IBCOMMON", "hypvrsterrorfile.txt");
                objUtil.Write_Trace("Entered HyperVControl.RestoreHyperV()");
                // Error, launch status and result files from an earlier run are deleted first, so
                // a leftover hypvrest.txt cannot end the wait early.
                Util.Delete(false, errorFile);
                string launchStatusFile = string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, "IBCOMMON", "hypvrstLaunchStatus.txt");
                Util.Delete(false, launchStatusFile);
                Util.DeleteFileEx(commonPath + "\\hypvrest.txt");
                if (!File.Exists(launchStatusFile))
                {
                    // An empty launch status file is created fresh for this run.
                    File.CreateText(launchStatusFile).Dispose();
                }
                string inputFile = string.Format("{0}\\{1}", ApplicationDetails.AppDataPath, "HypervInput.dat");
                Util.Delete(false, inputFile);

                metaDataFile = vmInfo.MetaDataFile;
                restoreSwitch = "-r";
                exeName = ResourceDictionary.Resources.GetResource("IB_ID_HYPERVBKPEXE");
                cmdLine = string.Format("\"{0}{1}\"", exeFolder, exeName);
                objUtil.Write_Trace("Hyper-V Cmdline : " + cmdLine);
                // Fields joined by backspace characters, in order: VM name, VM ID, commonPath with
                // a trailing backslash, the trace, error and status file names, the "-r" switch,
                // the machine's backup folder and the metadata file, plus a final separator. For
                // "VM1", "ID1" and folder "D:\X" the backup folder field is "D:\X\VM1_ID1\".
                inputData = vmInfo.Name + "\b" + vmInfo.VMID + "\b" + commonPath + "\\\bhypvrsttracefile.txt\bhypvrsterrorfile.txt\bhypvrststatusfile.txt\b" + restoreSwitch + "\b" + string.Format("{0}\\{1}_{2}\\", backupDirPath, vmInfo.Name, vmInfo.VMID) + "\b" + metaDataFile + "\b";
                objUtil.Write_Trace("Hyper-V Input data for restore: " + inputData);
                // The input file is rewritten in Unicode at AppDataPath\HypervInput.dat, the same
                // file deleted above, before the command is sent.
                using (StreamWriter writer = new StreamWriter(ApplicationDetails.AppDataPath + "\\HypervInput.dat", false, Encoding.Unicode))
                {
                    writer.Write(inputData);
                    writer.Close();
                }

                // Result state is reset before sending, so values from the previous machine cannot
                // carry into this one's summary.
                isFinished = false;
                this.bRestoreSuccess = false;
                this.strRestoreErrorMsg = string.Empty;
                if (File.Exists(commonPath + "\\hypvrest.txt"))
                {
                    objUtil.Write_Trace("Before starting restore. File exists and deleting the file. " + commonPath + "\\hypvrest.txt");
                    Util.DeleteFileEx(commonPath + "\\hypvrest.txt");
                }
                else
                {
                    objUtil.Write_Trace("Before starting restore. File NOT exists. " + commonPath + "\\hypvrest.txt");
                }

                // The command carries only the quoted executable path; the restore parameters
                // travel through the input file. StopServicePolling "1" is raised after sending,
                // and the matching "0" comes with the response in Instance_MessageReceived.
                TCPClientWrapper.Instance.SendMessage(new HyperVRestoreCommand(cmdLine));
                if (this.StopServicePolling != null)
                {
                    this.StopServicePolling(this, new Util.StatusEventArgs("1"));
                }

                // Sleep plus DoEvents keeps the UI responsive and lets the marshalled message and
                // server-stop handlers run on this thread while waiting. There is no time limit;
                // the loop ends only through the status file, isFinished or IsRestoreInProgress.
                do
                {
                    Thread.Sleep(500);
                    Application.DoEvents();
                } while (!File.Exists(commonPath + "\\hypvrest.txt") && !isFinished && this.IsRestoreInProgress);
                objUtil.Write_Trace("hypvrest.txt exists inside loop. Hence breaking the loop. " + commonPath + "\\hypvrest.txt");
                objUtil.Write_Trace("hypvrest.txt exists after loop. ");
                // A further 4-second pause with one DoEvents follows before the status file is
                // read.
                Thread.Sleep(4000);
                Application.DoEvents();

                if (File.Exists(commonPath + "\\hypvrest.txt"))
                {
                    string restoreStatus = string.Empty;
                    try
                    {
                        restoreStatus = File.ReadAllText(commonPath + "\\hypvrest.txt");
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in reading file - " + commonPath + "\\hypvrest.txtReason: " + ex.ToString());
                    }
                    if (!string.IsNullOrEmpty(restoreStatus))
                    {
                        objUtil.Write_Trace(commonPath + "\\hypvrest.txt File content is: " + restoreStatus);
                        // "success" is tested before "fail", case-insensitively, so text
                        // containing both counts as success; "fail" sets a fixed
                        // configuration-error message, other text records "Completed", and an
                        // empty file sets the message to "Completed". These values replace what
                        // the service response stored.
                        if (restoreStatus.Trim().ToLower().Contains("success"))
                        {
                            this.bRestoreSuccess = true;
                        }
                        else if (restoreStatus.Trim().ToLower().Contains("fail"))
                        {
                            this.bRestoreSuccess = false;
                            this.strRestoreErrorMsg = "Failed due to configuration error.";
                        }
                        else
                        {
                            this.bRestoreSuccess = false;
                            this.strRestoreErrorMsg = "Completed";
                        }
                    }
                    else
                    {
                        objUtil.Write_Trace(commonPath + "\\hypvrest.txt File content is null.");
                        this.strRestoreErrorMsg = "Completed";
                    }
                }
                else
                {
                    // Without the file, the values set by the HyperVRestoreResult response, or the
                    // reset defaults if the loop ended for another reason, stay in place.
                    objUtil.Write_Trace("hypvrest.txt does not exists1");
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in HyperVControl.ResoteHyperV: " + ex.ToString());
            }
            return bResult;
        }
        #region Server Stopped

        /// <summary>
        /// Invoked when the TCP server is abruptly stopped.
        /// Common handler for both backup and restore.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Instance_ServerStopped(object sender, EventArgs e)
        {
            // BeginInvoke queues the handler on the UI thread without waiting, so the TCP thread
            // is not blocked.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<EventArgs>(Instance_ServerStopped), new object[] { sender, e });
                return;
            }
            // Re-enables the restore controls and clears IsRestoreInProgress, which ends
            // RestoreHyperV's wait loop on its next pass; the waits for any remaining rows of a
            // running Restore then end at once because the flag stays false.
            this.btnResore.Enabled = this.treeListViewCtrlRestore.Enabled = this.btnBrowseHypFolder.Enabled = true;
            this.btnResore.Invalidate();
            this.IsRestoreInProgress = false;
        }
        #endregion
        /// <summary>
        /// Starts the given executable and waits until it is no longer running.
        /// </summary>
        private static void ExecuteShellforHyperV(string executablepath)
        {
            try
            {
                bool exeStatus = false;
                string fileName = string.Empty;
                // The process name is derived from the path: a quoted "C:\P\tool.exe" becomes
                // tool.exe after trimming trailing backslashes, cutting at the last backslash,
                // trimming the leading one and removing quotes.
                fileName = executablepath.TrimEnd('\\');
                fileName = fileName.Substring(fileName.LastIndexOf('\\'));

                fileName = fileName.Trim(new char[] { '\\' });
                fileName = fileName.Replace("\"", "");
                var proc1 = new ProcessStartInfo();
                proc1.UseShellExecute = false;
                proc1.ErrorDialog = false;
                proc1.CreateNoWindow = true;
                proc1.RedirectStandardOutput = true;
                proc1.Verb = "runas";
                proc1.FileName = executablepath;
                proc1.WindowStyle = ProcessWindowStyle.Hidden;
                proc1.Arguments = string.Empty;

                Process process = Process.Start(proc1);
                StreamReader outputstream = process.StandardOutput;
                // After starting, the method polls once a second, pumping UI messages, until
                // IsExeRunning no longer reports a process with that name.
                do
                {
                    Thread.Sleep(1000);
                    Application.DoEvents();
                    exeStatus = Util.IsExeRunning(fileName, false);
                } while (exeStatus);
            }
            catch
            {
                // Exceptions are rethrown unchanged to the caller.
                throw;
            }
        }
        #endregion

        #region events
        /// <summary>
        /// Raised by Schedule Now after a successful save, with the set name and a local flag.
        /// </summary>
        public event AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;


        /// <summary>
        /// Raised after a backup set is removed, before its backup job is removed.
        /// </summary>
        public event AdvancedBackup.RefreshScheduleHandler RefreshSchedulerScreen;

        /// <summary>
        /// True while Restore runs; cleared by Restore, Reset and Instance_ServerStopped, and
        /// polled by RestoreHyperV's wait loop.
        /// </summary>
        public bool IsRestoreInProgress { get; set; }
        /// <summary>
        /// Carries true to show a version notice and false to hide it; only the local-mode handler
        /// can send true, when the stored HyperVConfig parses below 8.
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;
        /// <summary>
        /// Raised with "1" when a request is sent to the service and with "0" when any
        /// AdvanceBackupResponse arrives; the map-drive dialog's events are forwarded through it
        /// too.
        /// </summary>
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;
        #endregion
        #region Online/Local Backup

        /// <summary>
        /// Acts only when the online radio is checked: the encryption combo is disabled, the label
        /// and path box are re-laid out, the path is taken from the online set's first line and the
        /// saved selection is re-checked. Exceptions are swallowed.
        /// </summary>
        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if(this.rbOnlineBkp.Checked == true)
                {
                    this.cmbLocalEncrypt.Enabled = false;
                    this.BackupTypeValue =  HyperVControl.BackupType.OnlineBackup;
                    this.lblLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_HYPV_ONLINE_BKP_PATH");
                    this.txtTempPathBkp.Left = this.lblLocalBkpPath.Right + 5;
                    this.txtTempPathBkp.Width = this.btnBrowsePath.Left - this.txtTempPathBkp.Left - 5;
                    this.btnBrowsePath.Enabled = true;

                    // Reads the plain hyperVBkset set; an empty result clears the path box.
                    string backupsetFile = this.objUtil.GetBackupsetFilename(this.hyperVBkset, ApplicationDetails.UserName, false);
                    this.txtTempPathBkp.Text = ReadBackupDestinationPath(backupsetFile);
                    UpdateTreeView(this.BackupTypeValue);
                    // The version notice is hidden in online mode.
                    if (this.VersionInfoVisibleChanged != null)
                    {
                        this.VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Acts only when the local radio is checked. Combo index 0 takes the portable drive path
        /// and index 1 clears the path for browsing; the tree is re-checked from the "[Local]" set,
        /// and the stored HyperVConfig decides whether the version notice is shown.
        /// </summary>
        private void rbLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.rbLocalBkp.Checked == true)
                {
                    this.cmbLocalEncrypt.Enabled = true;
                    this.BackupTypeValue = HyperVControl.BackupType.LocalBackup;
                    Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
                    if (this.cmbLocalEncrypt.SelectedIndex == 0)
                    {
                        UpdateLocalBkpPath();
                    }
                    else
                    {
                        lblLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_HYPV_LOCAL_ENC_BKP_PATH");
                        this.txtTempPathBkp.Text = string.Empty;
                        this.btnBrowsePath.Enabled = true;
                    }

                    this.txtTempPathBkp.Left = this.lblLocalBkpPath.Right + 5;
                    this.txtTempPathBkp.Width = this.btnBrowsePath.Left - this.txtTempPathBkp.Left - 5;

                    UpdateTreeView(this.BackupTypeValue);
                    string hypervConfig = string.Empty;
                    // HyperVConfig is the value stored by Instance_MessageReceived when the VM
                    // list arrived.
                    objUtil.ReadUserProfile(this.ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "HyperVConfig", ref hypervConfig);
                    if (!string.IsNullOrEmpty(hypervConfig))
                    {
                        float fHypVConfig = 0;
                        try
                        {
                            // Parsed with en-US rules so a dot is the decimal separator in every
                            // UI culture; "6.3" gives 6.3 and shows the notice, "10.0" gives 10
                            // and hides it, and text that does not parse counts as 0 and shows it.
                            fHypVConfig = float.Parse(hypervConfig, new CultureInfo("en-US"));
                        }
                        catch
                        {
                            fHypVConfig = 0;
                        }
                        if (fHypVConfig >= 8)
                        {
                            if (this.VersionInfoVisibleChanged != null)
                            {
                                this.VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                            }
                        }
                        else
                        {
                            if (this.VersionInfoVisibleChanged != null)
                            {
                                this.VersionInfoVisibleChanged(this, new VersionInfoArgs(true));
                            }
                        }
                    }
                    else
                    {
                        if (this.VersionInfoVisibleChanged != null)
                        {
                            this.VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                        }
                    }
                }
            }
            catch { }

        }
        /// <summary>
        /// Sets the label for unencrypted local backups and, when a PortableDrive value exists,
        /// puts "&lt;letter&gt;:\" in the path box and disables browsing; with no value the path
        /// box and button are left as they are.
        /// </summary>
        private void UpdateLocalBkpPath()
        {
            lblLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_HYPV_LOCAL_BKP_PATH");
            Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
            string driveLetter = string.Empty;
            objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref driveLetter);
            if (driveLetter.Length > 0)
            {
                driveLetter = driveLetter[0].ToString();
                this.txtTempPathBkp.Text = driveLetter + ":\\";
                this.btnBrowsePath.Enabled = false;
            }
        }
        /// <summary>
        /// The tooltip text is attached on the first click; from then on the tooltip shows on hover
        /// with the delays set in the designer.
        /// </summary>
        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.toolTip1.SetToolTip(this.pictOnlineBkpHelp, "Backup HyperV data to local \n" +
                                                                    "destination and upload to cloud.");
            }
            catch { }
        }

        /// <summary>
        /// Same as the online help icon, for the local-only option.
        /// </summary>
        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                this.toolTip1.SetToolTip(this.pictLocalBkpHelp, "Backup HyperV data \n" +
                                                                    "to local destination.");
            }
            catch { }
        }
        #endregion
        #region Backup

        #region Getting VM Machines List From Service
        /// <summary>
        /// This is the entry point for getting the list of VM's to display on screen.
        /// The list of VMs is published by the backgroud windows service.
        /// </summary>
        private List<VMDetails> GetVMMachinesListFromService()
        {
            // Sends the HyperVList request and raises StopServicePolling with "1"; the machines
            // arrive later as a DetailsForHyperV response. The returned list is the empty one
            // created here, and the wait cursor stays until that response is handled.
            Util objUtil = new Util(this.ApplicationDetails.AppDataPath, this.ApplicationDetails.ExePath);
            List<VMDetails> vmDetailsList = new List<VMDetails>();
            try
            {
                this.Cursor = Cursors.WaitCursor;
                TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.HyperVList());
                if (this.StopServicePolling != null)
                {
                    this.StopServicePolling(this, new Util.StatusEventArgs("1"));
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("GetVMMachinesListFromService: " + ex.Message);
            }
            return vmDetailsList;
        }
        #endregion
        /// <summary>
        /// Same branch as the local radio handler: index 0 fills the portable drive path, index 1
        /// switches to the encrypted-path label, clears the path box and enables browsing. It runs
        /// on any index change, including the one Launch makes in online mode.
        /// </summary>
        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.cmbLocalEncrypt.SelectedIndex == 0)
                {
                    UpdateLocalBkpPath();
                }
                else
                {
                    lblLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_HYPV_LOCAL_ENC_BKP_PATH");
                    this.txtTempPathBkp.Text = string.Empty;
                    this.btnBrowsePath.Enabled = true;
                }

                this.txtTempPathBkp.Left = this.lblLocalBkpPath.Right + 5;
                this.txtTempPathBkp.Width = this.btnBrowsePath.Left - this.txtTempPathBkp.Left - 5;
            }
            catch { }
        }
        #endregion

        private void HyperVControl_Resize(object sender, EventArgs e)
        {
            try
            {
                // The backup list columns take 50, 30 and 20 percent of the tree width with
                // integer division: a width of 611 gives 305, 183 and 122. The hidden ID column
                // keeps width 0.
                treeListViewCtrl1.ListView.Columns[0].Width = (treeListViewCtrl1.Width * 50) / 100;
                treeListViewCtrl1.ListView.Columns[1].Width = (treeListViewCtrl1.Width * 30) / 100;
                treeListViewCtrl1.ListView.Columns[2].Width = (treeListViewCtrl1.Width * 20) / 100;
                
                // The restore list splits 40 and 60 percent, so 611 gives 244 and 366; its third
                // column stays at 0.
                treeListViewCtrlRestore.ListView.Columns[0].Width = (treeListViewCtrlRestore.Width * 40) / 100;
                treeListViewCtrlRestore.ListView.Columns[1].Width = (treeListViewCtrlRestore.Width * 60) / 100;
            }
            catch { }
        }

        #region Select all
        /// <summary>
        /// This method keeps the select all checkbox in step with the checked VMs in hyperv backup page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The flag set by chkSelectAll_Click is consumed here: the AfterCheck caused by
                // that click's node change returns at once, so the box the user clicked is not
                // recomputed in the middle of its loop.
                if (chkBoxclicked)
                {
                    chkBoxclicked = false;
                    return;
                }
                bool allchkHvbkp = true;
                // chkSelectAll ends up checked only when every top-level VM node is checked; disk
                // nodes are not counted, and an empty tree also yields checked.
                foreach (TreeNode node in treeListViewCtrl1.TreeView.Nodes)
                {
                    try
                    {
                        if (!node.Checked)
                        {
                            allchkHvbkp = false;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                // Setting Checked from code does not raise the check box's Click event, so this
                // does not re-enter chkSelectAll_Click.
                this.chkSelectAll.Checked = allchkHvbkp;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Applies the box's new state to every top-level VM node; disk nodes are not changed here.
        /// </summary>
        private void chkSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (TreeNode node in treeListViewCtrl1.TreeView.Nodes)
                {
                    try
                    {
                        // The flag is set before each node, so that the AfterCheck raised by that
                        // assignment is the one that clears it.
                        chkBoxclicked = true;
                        node.Checked = this.chkSelectAll.Checked;
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
