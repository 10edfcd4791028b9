/*
 * Hosts the SharePoint backup and restore screen. Launch first probes for a local SharePoint
 * install, then loads the farm's web applications through the Sharepoint library into either the
 * checkbox tree for backup (trvSPBackup) or the two restore trees: treeView2 for the contents of a
 * backup folder and treeView1 for live targets. Children are loaded lazily in BeforeExpand
 * handlers, with a blank placeholder child standing in until the node's SPNode has IsExpanded set.
 * On save, checked nodes are flattened by TraverseTreeView, through the shared list and hshTable
 * fields, into INI sections that SetStoredValues later reads back to re-check the same nodes. A
 * restore copies the selected source and destination into fields that a BackgroundWorker hands to
 * RestoreSPData, and either its completion or a TCP ServerStopped event re-enables the Restore
 * button. ApplicationDetails must be assigned before Launch or any handler runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AppResource = IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.Utility;
using SharepointLib;
using UserControls;
using UserControls.Utility;

namespace AdvanceBackup.SharePoint
{
    public partial class SharePointControl : UserControl
    {
        /// <summary>
        /// Supplies AppDataPath, ExePath and UserName; Launch, SaveBackupSet and most handlers
        /// build a Util from it without a null check, so it must be assigned before any of them
        /// run.
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }
        /// <summary>
        /// Set true when a restore starts and cleared by the worker's completion,
        /// Instance_ServerStopped, Reset and Launch; this class only writes it, so its readers are
        /// outside this file.
        /// </summary>
        public bool IsRestoreInProgress { get; set; }

        /// <summary>
        /// Restore log path built in Launch as ExePath\IBCOMMON-resource\IBShareptrestore.txt;
        /// btnRestore_Click deletes it before a run, and its existence afterwards decides whether
        /// View Log appears.
        /// </summary>
        string strLogFilePath = string.Empty;

        /// <summary>
        /// File name of the restore log, joined under the common folder into strLogFilePath.
        /// </summary>
        public const string SHAREPTRESTORE = "IBShareptrestore.txt";
        /// <summary>
        /// Name of the INI inside a backup folder that btnBrowseRestore_Click hands to
        /// ParseBackupData to fill treeView2.
        /// </summary>
        public const string SPBKPINI = "spbackup.ini";
        /// <summary>
        /// INI under the user's profile folder into which btnLocalBkpLoc_Click writes the chosen
        /// backup location.
        /// </summary>
        public const string SPBKPSETINI = "TempShBkupSet.ini";
        /// <summary>
        /// File name, taken from the resource dictionary, of the backup-set INI that SaveBackupSet
        /// rewrites, btnDeleteBkpset_Click deletes and SetStoredValues reads back.
        /// </summary>
        public static string IBSPBKPSETINI = AppResource.ResourceDictionary.Resources.GetResource("IBIDSHAREPOINTBKUPSETINI");
        ////Constant used to access COMMON 
        public string IBCOMMON = AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        /// <summary>
        /// Folder name a restore source must end with; it also fills captions and is appended to
        /// the local location written by btnLocalBkpLoc_Click.
        /// </summary>
        public static string IBIDSHAREPOINTBKSET = AppResource.ResourceDictionary.Resources.GetResource("IBIDSHAREPOINTBKSET");
        /// <summary>
        /// Device-wide profile INI under AppDataPath plus "IBCOMMON", read for PortableDrive and
        /// written with the SharePointLocalEnc choice.
        /// </summary>
        private static string IBWINIDRIVEINI = AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
        /// <summary>
        /// Per-user profile INI read in Launch for the ACCTYPE and DATACENTER values that decide
        /// whether the online/local options panel is shown.
        /// </summary>
        private static string IBWINSERVERINI = AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
        /// <summary>
        /// Section name used with both profile INIs, and also passed as the second argument of the
        /// drive-not-ready message in SaveBackupSet.
        /// </summary>
        private static string ELMERAIDRIVE = AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");

        /// <summary>
        /// Runs RestoreSPData off the UI thread; it is wired in the constructor and started only
        /// from btnRestore_Click.
        /// </summary>
        private BackgroundWorker bgSharepointRestore;
        /// <summary>
        /// Backup location read from the saved backup-set data in Launch;
        /// rbOnlineBackup_CheckedChanged puts it back into the text box when online mode is chosen
        /// again.
        /// </summary>
        private string strTempBackupLocation = string.Empty;
        /// <summary>
        /// Restore source text computed in btnRestore_Click: the selected node's own text, or for a
        /// Content node the text of its enclosing site or web application.
        /// </summary>
        private string strRestSourceParent = string.Empty;
        /// <summary>
        /// Relative path of a Content source node from GetRecursivePath; it is assigned only for
        /// Content nodes, so for other nodes it keeps whatever value an earlier restore left.
        /// </summary>
        private string strXMLData = string.Empty;
        /// <summary>
        /// Text of the selected treeView1 node, passed to the worker as the restore destination.
        /// </summary>
        private string strRestDestination = string.Empty;
        /// <summary>
        /// Set by Launch; chooses which tree bgLoadSharePtRunWorkerCompleted fills and whether
        /// saved selections are reapplied.
        /// </summary>
        bool IsBackupOp;
        /// <summary>
        /// Reentrancy guard for trvSPBackup_AfterCheck: each Checked assignment inside that handler
        /// raises AfterCheck again, and this flag makes those nested calls return at once.
        /// </summary>
        bool bLoading;
        /// <summary>
        /// SPNode behind the selected treeView2 node, read by the worker as the restore source.
        /// </summary>
        SPNode restoreSourceNode;
        /// <summary>
        /// Set by the radio handlers; a direct call to the local handler with a null sender counts
        /// as LocalBackup.
        /// </summary>
        BackupType BackupTypeValue;
        /// <summary>
        /// Full paths of checked SPSite nodes gathered by VisitChildNodes; Savebackupset clears it
        /// before each traversal and TraverseTreeView joins it into the SPSites entry.
        /// </summary>
        List<string> list = new List<string>();
        /// <summary>
        /// Maps a parent node's text to a '#'-joined folder string built by VisitChildNodes; each
        /// key becomes its own INI section and the table is cleared once written.
        /// </summary>
        Hashtable hshTable = new Hashtable();

        /// <summary>
        /// Shared Util assigned in Launch (and in GetSharePointVersion's catch); the radio, combo
        /// and worker code use this field, so they rely on Launch having run, while other methods
        /// build their own local Util.
        /// </summary>
        Util util;
        /// <summary>
        /// Created anew in each Launch; every tree expansion, backup-folder parse and restore goes
        /// through this instance.
        /// </summary>
        Sharepoint objSharePoint;

        /// <summary>
        /// Raised by Schedule Now after a successful save, carrying the backup-set name and whether
        /// local backup is chosen.
        /// </summary>
        public event AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;
        /// <summary>
        /// Raised after a backup set is deleted so a scheduler view can reload its list.
        /// </summary>
        public event AdvancedBackup.RefreshScheduleHandler RefreshSchedulerScreen;
        /// <summary>
        /// Raised with false when online backup is chosen and with true when local backup is
        /// chosen.
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;

        public SharePointControl()
        {
            InitializeComponent();

            // The worker is created in code; started from the UI thread, its DoWork runs on a pool
            // thread and RunWorkerCompleted returns to the UI thread.
            bgSharepointRestore = new BackgroundWorker();
            this.bgSharepointRestore.DoWork += new System.ComponentModel.DoWorkEventHandler(bgSharepointRestore_DoWork);
            this.bgSharepointRestore.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgSharepointRestore_RunWorkerCompleted);

            // Replaces the designer caption so it names the resource-defined backup folder.
            lblCaption1.Text = string.Format("Site collections in backup folder ('{0}')", IBIDSHAREPOINTBKSET);
        }

        /// <summary>
        /// Called directly from Launch with the loaded web applications: shows the panel for the
        /// current mode, fills that mode's tree with top-level nodes, reapplies saved selections in
        /// backup mode, and expands the first node.
        /// </summary>
        void bgLoadSharePtRunWorkerCompleted(List<SPNode> lstSPNodes)
        {
            TreeView treeView = null;
            if (IsBackupOp)
            {
                // Backup mode hides the restore table and brings the checkbox tree panel forward;
                // the title is formatted with the product name.
                treeView = this.trvSPBackup;
                this.tbl_Treeviews.Hide();
                this.tbl_Treeviews.SendToBack();
                this.pnlSharepointBackup.Show();
                pnlSharepointBackup.BringToFront();
                LBLSELWEBBACKUP.Text = string.Format(LocalizationUtility.GetLocalizationString("MSG_SHP_BKP_TITLE"), Util.ProductName);
            }
            else
            {
                // Restore mode shows the two side-by-side trees; treeView1 holds destinations and
                // loses its checkboxes because a restore targets the single selected node.
                treeView = treeView1;
                this.tbl_Treeviews.Show();
                this.tbl_Treeviews.BringToFront();
                this.pnlSharepointBackup.SendToBack();
                this.pnlSharepointBackup.Hide();
                treeView2.Show();
                treeView1.CheckBoxes = false;
                LBLSELWEBBACKUP.Text = string.Format(LocalizationUtility.GetLocalizationString("MSG_SHP_RST_TITLE"), IBIDSHAREPOINTBKSET);
                lblCaption1.Text = string.Format("Site collections in backup folder ('{0}')", IBIDSHAREPOINTBKSET);
            }

            // Clearing first means a repeated Launch does not stack duplicate web applications.
            treeView.Nodes.Clear();
            lstSPNodes.ForEach(node =>
            {
                // Each TreeNode keeps its SPNode in Tag, which the expand, check, save and restore
                // code read back.
                TreeNode tNode = new TreeNode() { Text = node.Text, ImageIndex = node.ImageIndex, Tag = node };

                // A blank placeholder child makes the expand sign appear; BeforeExpand clears it
                // before adding the real children.
                if (node.HasChildren)
                    tNode.Nodes.Add(string.Empty); //to make the '+' sign to appear next to the node
                
                treeView.Nodes.Add(tNode);
            });

            //restore previous selection of Tree items
            if (IsBackupOp)
                SetStoredValues();

            // Runs after SetStoredValues, so saved checks are already applied; expanding raises
            // BeforeExpand, which loads this node's children, and an empty list throws here into
            // Launch's catch.
            treeView.Nodes[0].Expand();

            this.Visible = true;
            this.BringToFront();

            // Reset the wait cursor
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Fetches the farm's web applications; returns an empty list when objSharePoint is null
        /// and null when the library throws, both of which Launch reports as a load failure.
        /// </summary>
        List<SPNode> bgLoadSharePtDoWork()
        {
            // A local Util is built so tracing works regardless of the shared field's state.
            Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            try
            {
                List<SPNode> treeNode = new List<SPNode>();
                if (objSharePoint != null)
                {
                    treeNode = objSharePoint.GetWebApplications();
                }
                else
                {
                    util.Write_Trace("objSharePoint is null");
                }
                return treeNode;
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in SharePointControl.bgLoadSharePtDoWork" + ex.Message.ToString());
                return null;
            }
        }

        /// <summary>
        /// Undoes Launch: clears every tree and path box, hides View Log and unsubscribes from
        /// ServerStopped; any exception is swallowed.
        /// </summary>
        public void Reset()
        {
            try
            {
                treeView1.Nodes.Clear();
                treeView2.Nodes.Clear();
                trvSPBackup.Nodes.Clear();

                txtRestoreTmpLoc.Text = string.Empty;
                txtLocalBackupLoc.Text = string.Empty;
                IsRestoreInProgress = false;
                btnViewLog.Hide();
                // Launch subscribes on every call and this removes one subscription, so pairing
                // each Launch with a Reset keeps a single handler attached.
                TCPClientWrapper.Instance.ServerStopped -= Instance_ServerStopped;
            }
            catch { }
        }

        /// <summary>
        /// Get SharePoint version installed on the system
        /// </summary>
        /// <param name="nVersion">version number</param>
        /// <returns>true, if SharePoint is installed, false otherwise</returns>
        public bool GetSharePointVersion(ref int nVersion)
        {
            try
            {
                string strSPVer = string.Empty;
                string commonProgramFiles = string.Empty;
                string strVer2007 = string.Empty;
                string strVer2010 = string.Empty;
                string strVer2013 = string.Empty;
                string strVer2016 = string.Empty;

                strVer2007 = "12\\Bin\\WSSADMIN.EXE";
                strVer2010 = "14\\Bin\\WSSADMIN.EXE";
                strVer2013 = "15\\Bin\\WSSADMIN.EXE";
                strVer2016 = "16\\Bin\\WSSADMIN.EXE";


                // Builds %CommonProgramFiles%\Microsoft Shared\Web Server Extensions\ and probes
                // <n>\Bin\WSSADMIN.EXE for n = 12, 14, 15 and 16 in that order; the first existing
                // file decides the result, e.g. only the 14 folder present gives nVersion 2010.
                commonProgramFiles = Environment.GetEnvironmentVariable("CommonProgramFiles") + "\\" + "Microsoft Shared\\Web Server Extensions\\";

                if (File.Exists(commonProgramFiles + strVer2007))
                {
                    nVersion = 2007;
                    return true;
                }
                else if (File.Exists(commonProgramFiles + strVer2010))
                {
                    nVersion = 2010;
                    return true;
                }
                else if (File.Exists(commonProgramFiles + strVer2013))
                {
                    nVersion = 2013;
                    return true;
                }
                else if (File.Exists(commonProgramFiles + strVer2016))
                {
                    nVersion = 2013;
                    return true;
                }
                else
                {
                    // None of the probed files exists: nVersion is left unchanged and the caller
                    // reports that SharePoint is not installed.
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The failure is traced, this also assigns the shared util field, and the caller
                // treats the result as not installed.
                util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                util.Write_Trace("Error in SharePointControl.GetSharePointVersion: " + ex.Message.ToString());
                return false;
            }

        }

        /// <summary>
        /// bind the control and load site collection
        /// </summary>
        /// <returns>true, if all went well, false otherwise</returns>
        public bool Launch(bool IsBackup, bool IsFromLocalBackup)
        {
            try
            {
                // Stored first because bgLoadSharePtRunWorkerCompleted reads it while filling the
                // tree.
                IsBackupOp = IsBackup;
                btnSaveBkpset.Visible = false;
                btnDeleteBkpset.Visible = false;
                // Every later expansion, parse and restore on this control uses this instance.
                objSharePoint = new Sharepoint();
                int sppVersion = 0;
                IsRestoreInProgress = false;
                util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);

                // Subscribed before the install check, so the early return below still leaves the
                // handler attached until Reset.
                TCPClientWrapper.Instance.ServerStopped += new EventHandler<EventArgs>(Instance_ServerStopped);
                if (!(GetSharePointVersion(ref sppVersion)))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SHP_INSTLD"));
                    return false;
                }
                // Parent must be non-null here; the finally block restores the default cursor on
                // every exit, including the early returns.
                Parent.Cursor = Cursors.WaitCursor;

                TreeView treeView = IsBackup ? trvSPBackup : treeView1;
                treeView.Nodes.Clear();

                List<SPNode> treeNode = new List<SPNode>();

                // Runs synchronously on the UI thread, blocking until the library returns the web
                // applications.
                treeNode = bgLoadSharePtDoWork();
                // A null list, meaning the library threw, shows the load-failure message and
                // returns false.
                if (treeNode != null && treeNode.Capacity > 0)
                {
                    bgLoadSharePtRunWorkerCompleted(treeNode);
                }
                else
                {
                    MessageBoxForm.Show("Unable to load the SharePoint Server.");
                    return false;
                }

                // Fixes the log path used by restore and View Log for this launch.
                strLogFilePath = string.Format("{0}\\{1}\\{2}", ApplicationDetails.ExePath, IBCOMMON, SHAREPTRESTORE);

                if (IsBackup)
                {
                    IDComponent.Utility.Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                    string strPlanType = string.Empty;
                    //Read the plan type
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref strPlanType);
                    string dataCenter = string.Empty;
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref dataCenter);
                    // Account type IBWIN or a private-cloud data center hides the online/local
                    // options and moves Schedule Now to 20 pixels below the panel's top; otherwise
                    // it sits 10 pixels below the panel's bottom.
                    if (strPlanType == "IBWIN" || dataCenter.ToLower() == "privatecloud")
                    {
                        pnlBackupOptions.Hide();
                        btnScheduleNow.Top = pnlBackupOptions.Top + 20;
                    }
                    else
                    {
                        pnlBackupOptions.Show();
                        btnScheduleNow.Top = pnlBackupOptions.Bottom + 10;
                    }

                    // Places the path row under the tree, e.g. a tree bottom of 351 puts the label
                    // at 366 and the text box at 363.
                    lblLocalBkpPath.Top = trvSPBackup.Bottom + 15;
                    txtLocalBackupLoc.Top = trvSPBackup.Bottom + 12;
                    txtLocalBackupLoc.Left = lblLocalBkpPath.Right + 5;

                    btnLocalBkpLoc.Top = txtLocalBackupLoc.Top - 2;
                    btnLocalBkpLoc.Left = txtLocalBackupLoc.Right + 5;

                    // Save and Delete share Schedule Now's top, with Delete 5 pixels right of
                    // Save.
                    btnDeleteBkpset.Left = btnSaveBkpset.Right + 5;
                    btnSaveBkpset.Top = btnDeleteBkpset.Top = btnScheduleNow.Top;

                    // Lays out the options row left to right: online radio, its help icon, 120
                    // pixels gap, local radio, encryption combo, its help icon.
                    pictOnlineBkpHelp.Left = rbOnlineBackup.Right + 4;

                    rbLocalBackup.Left = pictOnlineBkpHelp.Right + 120;
                    cmbLocalEncrypt.Left = rbLocalBackup.Right + 4;
                    pictLocalBkpHelp.Left = cmbLocalEncrypt.Right + 4;
                    // Defaults to "Encrypt local backup data"; when this changes the index it
                    // raises cmbLocalEncrypt_SelectedIndexChanged, which clears the path box and
                    // enables browsing.
                    cmbLocalEncrypt.SelectedIndex = 1;

                    txtLocalBackupLoc.Left = lblLocalBkpPath.Right + 5;

                    btnLocalBkpLoc.Top = txtLocalBackupLoc.Top - 1;
                    // Right-aligns the browse button with the options panel and lets the text box
                    // fill the gap, e.g. panel right 686 and button width 32 put the button at
                    // 654, and a text box left of 255 gets width 654 - 255 - 5 = 394.
                    btnLocalBkpLoc.Left = pnlBackupOptions.Right - btnLocalBkpLoc.Width;
                    txtLocalBackupLoc.Width = btnLocalBkpLoc.Left - txtLocalBackupLoc.Left - 5;

                    btnSaveBkpset.Left = pnlBackupOptions.Left;
                    btnDeleteBkpset.Left = btnSaveBkpset.Right + 5;

                    // Default value, replaced below by the first line of the saved data file.
                    string strBackupsetPath = string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName);

                    string strBKPSetName = string.Empty;
                    // The radio is read before this launch applies its mode, so the name follows
                    // whichever radio was checked from the last launch or the designer default.
                    if (rbLocalBackup.Checked)
                    {
                        strBKPSetName = Constants.SHP_BKPSET + "[Local]";
                    }
                    else
                    {
                        strBKPSetName = Constants.SHP_BKPSET;
                    }
                    // Maps the set name to its file stem; the "_bkpdata.txt" file that
                    // SaveBackupSet writes holds the backup location on line one and the INI path
                    // on line two.
                    string Bksetsave = util.GetBackupsetFilename(strBKPSetName, ApplicationDetails.UserName, false);

                    string strData = string.Empty;
                    // Reads from AppDataPath\IBCOMMON\<user>\ with "IBCOMMON" as a literal folder
                    // name.
                    string strPath = string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, "IBCOMMON", ApplicationDetails.UserName);
                    util.Read_File(strPath, Bksetsave + "_bkpdata.txt", ref strData);

                    // Split always returns at least one element, so the path becomes the trimmed
                    // first line; an empty or missing file yields an empty string and the text box
                    // is left as it was.
                    string[] strLines = strData.Trim().Split(new char[] { '\r', '\n' });
                    if (strLines.Length > 0)
                        strBackupsetPath = strLines[0].Trim();

                    if (!string.IsNullOrEmpty(strBackupsetPath))
                    {
                        txtLocalBackupLoc.Text = strBackupsetPath;
                        strTempBackupLocation = strBackupsetPath;
                    }

                    List<string> lstName = new List<string>();

                    int nBackupType = Convert.ToInt32(BackupSetType.SHAREPOINT);

                    // Lists the saved SharePoint-type backup-set names; Save and Delete appear
                    // only when the name for the current radio is among them.
                    util.ReadXMLBackupset(ApplicationDetails.UserName, ref lstName, nBackupType);

                    if (lstName.Count > 0)
                    {
                        if (lstName.Contains(strBKPSetName))
                        {
                            btnSaveBkpset.Visible = true;
                            btnDeleteBkpset.Visible = true;
                        }
                    }

                    if (IsFromLocalBackup)
                    {
                        rbLocalBackup.Checked = true;
                        // Called directly, as the online handler below, and before the drive is applied,
                        // which the handler would otherwise clear.
                        this.rbLocalBackup_CheckedChanged(null, null);
                        string backupDrive = string.Empty;
                        // Reads the portable drive setting; only its first character is kept as
                        // the drive letter, e.g. a value starting with 'E' gives "E:\", and
                        // browsing is disabled.
                        util.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON" + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref backupDrive);
                        if (backupDrive.Length > 0)
                        {
                            backupDrive = backupDrive[0].ToString();
                            txtLocalBackupLoc.Text = backupDrive + ":\\";
                            btnLocalBkpLoc.Enabled = false;
                        }
                    }
                    else
                    {
                        // Setting Checked here may raise no event if it was already checked, which
                        // is why the online handler is also called directly below.
                        rbOnlineBackup.Checked = true;
                    }
                }
                else
                {
                    // In restore mode View Log sits 8 pixels left of Restore.
                    this.btnViewLog.Left = this.btnRestore.Left - this.btnViewLog.Width - 8;
                }

                // The online handler is called directly because setting Checked to a value it
                // already has raises no CheckedChanged event.
                if (!IsBackup || !IsFromLocalBackup)
                    this.rbOnlineBackup_CheckedChanged(null, null);
            }
            catch (Exception ex)
            {
                // Exceptions after the install and load checks are only traced, and Launch still
                // returns true.
                util.Write_Trace("Error in SharePointControl.Launch: " + ex.Message.ToString());
            }
            finally
            {
                Parent.Cursor = Cursors.Default;
            }

            return true;
        }

        /// <summary>
        /// Raised by the TCP client wrapper, possibly off the UI thread; BeginInvoke re-enters this
        /// handler on the UI thread before any control is touched.
        /// </summary>
        void Instance_ServerStopped(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<EventArgs>(Instance_ServerStopped), new object[] { sender, e });
                return;
            }
            // A stopped server ends any restore on screen: the status is hidden, Restore
            // re-enabled and the flag cleared.
            lblRestoreStatus.Hide();
            btnRestore.Enabled = true;

            IsRestoreInProgress = false;
        }

        private void treeView2_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// Loads children of a node in the backup-folder tree on first expansion; IsExpanded on the
        /// SPNode keeps later expansions from reloading, and any exception is swallowed.
        /// </summary>
        private void treeView2_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (e.Node.Tag is SPNode)
                {
                    SPNode currSPNode = e.Node.Tag as SPNode;

                    if (currSPNode.IsExpanded)
                        return;

                    string recursivePath = string.Empty;
                    
                    // WebApp and SPSite nodes are looked up with an empty path; deeper nodes pass
                    // the slash path built by GetRecursivePath.
                    if (currSPNode.Type != SPNodeType.WebApp && currSPNode.Type != SPNodeType.SPSite)
                    {
                        recursivePath = this.GetRecursivePath(e.Node);
                    }

                    // The restore folder text is passed so the library reads children from the
                    // chosen backup folder.
                    List<SPNode> lstNodes = objSharePoint.GetNodeData(currSPNode, recursivePath, this.txtRestoreTmpLoc.Text);

                    // Removes the placeholder added when this node was created.
                    e.Node.Nodes.Clear();
                    lstNodes.ForEach(spnode =>
                    {
                        TreeNode childNode = new TreeNode(spnode.Text);
                        childNode.Tag = spnode;
                        childNode.ImageIndex = spnode.ImageIndex;

                        if (spnode.HasChildren)
                            childNode.Nodes.Add(string.Empty); //to make the '+' sign to appear next to the node

                        e.Node.Nodes.Add(childNode);
                    });

                    currSPNode.IsExpanded = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Wired to both trvSPBackup and treeView1: on first expansion it loads live web sites for
        /// a WebApp node and site collections for an SPSite node.
        /// </summary>
        private void trvSPBackup_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (e.Node.Tag is SPNode)
                {
                    SPNode currSPNode = e.Node.Tag as SPNode;

                    if (currSPNode != null && !currSPNode.IsExpanded)
                    {
                        e.Node.Nodes.Clear();

                        List<SPNode> lstNodes = null;

                        if (currSPNode.Type == SPNodeType.WebApp)
                            lstNodes = objSharePoint.GetWebSites(currSPNode.Tag);
                        else if (currSPNode.Type == SPNodeType.SPSite)
                            lstNodes = objSharePoint.GetSPSites(currSPNode.Tag);

                        if (currSPNode.Text.Contains("http://"))
                        {
                            if (lstNodes == null)
                                lstNodes = new List<SPNode>();
                            List<SPNode> lstNode1 = objSharePoint.GetFolderList(currSPNode.Text);
                            lstNodes.AddRange(lstNode1);
                        }
                        
                        // When no branch assigned a list this throws into the empty catch, leaving
                        // the node childless with IsExpanded still false, so the next expansion
                        // tries again.
                        lstNodes.ForEach(node =>
                        {
                            TreeNode child = new TreeNode();
                            child.Tag = node;
                            child.Text = node.Text;
                            child.ToolTipText = node.Text;

                            if (node.HasChildren)
                                child.Nodes.Add(string.Empty, string.Empty); //to make the '+' sign to appear next to the node

                            e.Node.Nodes.Add(child);
                        });
                        // Children of a checked node start checked; each assignment raises
                        // AfterCheck, which runs the parent and child propagation for that child.
                        if (e.Node.Checked)
                        {
                            foreach (TreeNode node in e.Node.Nodes)
                            {
                                node.Checked = true;
                            }
                        }
                        currSPNode.IsExpanded = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// event handler to update the TreeView as the node's CheckBox is checked or unchecked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trvSPBackup_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Returns at once for checks made by the propagation below, so only user or external
            // changes start a pass.
            if (bLoading)
                return;

            TreeNode currNode = e.Node;
            bLoading = true;

            //check/uncheck the parent checkbox based on child checked count
            RecurseParentCheck(currNode);
            //check/uncheck all children of the current node
            RecurseChildCheck(currNode.Nodes);

            bLoading = false;
        }

        /// <summary>
        /// check/uncheck the parent checkbox based on child checked count
        /// </summary>
        /// <param name="node"></param>
        void RecurseParentCheck(TreeNode node)
        {
            try
            {
                if (node.Parent != null)
                {
                    // A parent becomes checked only when all its children are, e.g. with child A
                    // checked and B unchecked the parent is unchecked; the same test then repeats
                    // one level up until the root.
                    List<TreeNode> lstNodes = node.Parent.Nodes.Cast<TreeNode>().Where(trNode => trNode.Checked == false).ToList();

                    //there is at least one child that is unchecked
                    if (lstNodes.Count > 0)
                        node.Parent.Checked = false;
                    else
                        node.Parent.Checked = true;

                    RecurseParentCheck(node.Parent);
                }
            }
            catch { }
        }

        /// <summary>
        /// check/uncheck all children of the current node
        /// </summary>
        /// <param name="nodes"></param>
        void RecurseChildCheck(TreeNodeCollection nodes)
        {
            try
            {
                if (nodes.Count > 0)
                {
                    foreach (TreeNode childNode in nodes)
                    {
                        // Each child copies its parent's state and passes it down, so the whole
                        // loaded subtree, placeholders included, follows the clicked node.
                        childNode.Checked = childNode.Parent.Checked;

                        RecurseChildCheck(childNode.Nodes);
                    }
                }
            }
            catch { }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                // A restore needs a chosen backup folder, a selected source in treeView2 and a
                // selected destination in treeView1, checked in that order.
                if (string.IsNullOrEmpty(this.txtRestoreTmpLoc.Text.Trim()))
                {
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SHP_SEL_BKP_DIR4RST"), IBIDSHAREPOINTBKSET));
                    return;
                }

                if (treeView1.SelectedNode == null || treeView2.SelectedNode == null)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SHP_SEL_WEBSITE"));
                    return;
                }

                // Both selected texts must contain "http", so only URL-named nodes are accepted as
                // source and destination.
                if (!(treeView1.SelectedNode.Text.Contains("http") && treeView2.SelectedNode.Text.Contains("http")))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SHP_SEL_WEBSITE"));
                    return;
                }

                lblRestoreStatus.Show();
                btnRestore.Enabled = false;
                // Deletes the old log so that a log present after the run comes from this restore.
                Util.Delete(false, strLogFilePath);

                IsRestoreInProgress = true;

                if (treeView2.SelectedNode != null && treeView2.SelectedNode.Tag != null)
                {
                    if (treeView2.SelectedNode.Tag is SPNode)
                    {
                        restoreSourceNode = treeView2.SelectedNode.Tag as SPNode;
                        strRestSourceParent = restoreSourceNode.Text;
                        // For a Content node, the source parent becomes the enclosing site or web
                        // application text and the relative path is built from the tree.
                        if (restoreSourceNode.Type == SPNodeType.Content)
                        {
                            strRestSourceParent = this.GetRecursiveParent(treeView2.SelectedNode);
                            strXMLData = this.GetRecursivePath(treeView2.SelectedNode);
                        }
                    }
                }

                if (treeView1.SelectedNode != null)
                {
                    strRestDestination = treeView1.SelectedNode.Text;
                }

                // All fields the worker reads are set before it starts; the Restore button is
                // already disabled, so a second click cannot start it while busy.
                bgSharepointRestore.RunWorkerAsync();
            }
            catch { }
        }

        private void btnScheduleNow_Click(object sender, EventArgs e)
        {
            try
            {
                // save backup set before scheduling,set it by default
                if (SaveBackupSet())
                {
                    // The scheduler opens only after a successful save, with the same name and
                    // "[Local]" suffix rule that SaveBackupSet uses.
                    string BackupSetName = string.Empty;
                    if (rbLocalBackup.Checked)
                    {
                        BackupSetName = Constants.SHP_BKPSET + "[Local]";
                    }
                    else
                    {
                        BackupSetName = Constants.SHP_BKPSET;
                    }

                    if (LaunchSchedulerScreen != null)
                    {
                        LaunchSchedulerScreen(new ScheduleEventArgs() { BackupSet = BackupSetName, IsLocalBackup = rbLocalBackup.Checked });
                    }
                }
            }
            catch
            { }
        }
        
        /// <summary>
        /// Validates the path, drive and tree selection, rewrites the backup-set INI from the
        /// checked nodes, registers the set name and records the location and INI path for Launch;
        /// returns false on any validation failure, refusal or failed write.
        /// </summary>
        private bool SaveBackupSet()
        {
            IDComponent.Utility.Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            string BackupSetName = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(this.txtLocalBackupLoc.Text.Trim()))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SHP_SEL_TMP_LOC"));
                    return false;
                }

                if (!Util.IsDriveReady(this.txtLocalBackupLoc.Text))
                {
                    // The first three characters of the path, e.g. "D:\" from "D:\Backups", fill
                    // the drive-not-ready message; a path shorter than three characters throws
                    // into the catch.
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), this.txtLocalBackupLoc.Text.ToString().Substring(0, 3)), ELMERAIDRIVE);
                    return false;
                }

                // Any checked node at any loaded depth is enough.
                if (!IsAnyNodeChecked(trvSPBackup.Nodes))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SHP_SEL_WEBSITE_RST"));
                    return false;
                }

                string TempBackupsetPath = string.Format("{0}\\{1}\\{2}\\{3}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName, IBSPBKPSETINI);

                // The INI is deleted first so sections from an earlier save do not remain; a
                // failed delete is ignored.
                if (File.Exists(TempBackupsetPath))
                {
                    try
                    {
                        File.Delete(TempBackupsetPath);
                    }
                    catch
                    {
                    }
                }

                // The INI is written before the encryption prompt, so answering No leaves the new
                // INI on disk without registering the set.
                Savebackupset(TempBackupsetPath, txtLocalBackupLoc.Text);

                if (rbLocalBackup.Checked)
                {
                    // Index 1 is "Encrypt local backup data"; the user must confirm it, and the
                    // chosen index, 0 or 1, is stored as SharePointLocalEnc in the device INI.
                    if (cmbLocalEncrypt.SelectedIndex == 1)
                    {
                        if (MessageBoxForm.Show("Would you like to encrypt the local backup data?", MessageBoxFormButtons.YesNo) == DialogResult.No)
                            return false;
                    }
                    BackupSetName = Constants.SHP_BKPSET + "[Local]";
                    util.WriteUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON" + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "SharePointLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                }
                else
                {
                    BackupSetName = Constants.SHP_BKPSET;
                }

                // Registering the set name must succeed before the data file is written; either
                // failure returns false.
                if (util.WriteBackupSetXML(BackupSetName, ApplicationDetails.UserName, BackupSetType.SHAREPOINT))
                {
                    string Bksetsave = util.GetBackupsetFilename(BackupSetName, ApplicationDetails.UserName, false);
                    // Writes the location on line one and the INI path on line two in Unicode;
                    // Launch reads line one back.
                    if (!util.WriteFile(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), Bksetsave + "_bkpdata.txt", string.Format("{0}\r\n{1}", txtLocalBackupLoc.Text, TempBackupsetPath), System.Text.Encoding.Unicode))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in SaveBackupSet. Reason : " + ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Depth-first search that stops at the first checked node; an unchecked node's children
        /// are still searched, so a lone checked grandchild yields true, and any exception yields
        /// false.
        /// </summary>
        bool IsAnyNodeChecked(TreeNodeCollection tnc)
        {
            try
            {
                bool bRetVal = false;
                foreach (TreeNode node in tnc)
                {
                    if (node.Checked)
                    {
                        bRetVal = true;
                        break;
                    }
                    else
                    {
                        bRetVal = IsAnyNodeChecked(node.Nodes);
                        if (bRetVal)
                            break;
                    }
                }
                return bRetVal;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork and resets the restore state whether or not the
        /// restore failed.
        /// </summary>
        void bgSharepointRestore_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            lblRestoreStatus.Hide(); //hide the restore status lable after restore is complete
            btnRestore.Enabled = true; //enable the Restore button after restore is complete

            IsRestoreInProgress = false;

            // Error is set because DoWork rethrows after tracing.
            if (e.Error != null)
            {
                MessageBoxForm.Show("Unable to restore the SharePoint data.");
            }

            //show the 'View Log' button if log file exists
            if (File.Exists(strLogFilePath))
            {
                // A log written during the restore is announced and View Log is shown.
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SHP_VIEW_LOG"));    
                btnViewLog.Show();
            }
        }

        void bgSharepointRestore_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Runs on a pool thread and reads the restore folder straight from the text box;
                // the other inputs come from fields set in btnRestore_Click.
                objSharePoint.RestoreSPData(this.txtRestoreTmpLoc.Text, strRestDestination, this.strRestSourceParent, this.restoreSourceNode, this.strXMLData);
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in SharePointControl.bgSharepointRestore_DoWork: " + ex.Message.ToString());
                // Rethrowing hands the exception to RunWorkerCompleted as e.Error.
                throw;
            }
        }

        private void btnViewLog_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(strLogFilePath))
                {
                    // Opens the log with the program the shell associates with text files.
                    System.Diagnostics.Process.Start(strLogFilePath);
                }
            }
            catch { }
        }

        private void tbl_Treeviews_Resize(object sender, EventArgs e)
        {
            // Keeps the right caption above the right tree: left = width - 47% of width, e.g.
            // width 692 gives 692 - 325 = 367.
            lblCaption2.Left = tbl_Treeviews.Width - ((tbl_Treeviews.Width * 47) / 100);
        }

        private void pictShpRstHelp_Click(object sender, EventArgs e)
        {
            // Help text is attached only when the icon is clicked and shows on hover; hovering the
            // panel removes it again.
            string hlpCtxMessage = string.Format(AppResource.ToolTips.GetLocalizationString("MSG_HELP_BROWSE_LOCAL"), Constants.SHP_BACKUP_FOLDER, AppResource.ToolTips.GetLocalizationString("TT_SHAREPOINTSERVER"), Util.ProductName);
            toolTip1.ToolTipTitle = string.Format(AppResource.ToolTips.GetLocalizationString("MSG_HELP_TOOLTIP_TITLE"), Constants.SHP_BACKUP_FOLDER);
            toolTip1.SetToolTip(this.pictShpRstHelp, hlpCtxMessage);
        }

        private void pnlSharePoint_MouseHover(object sender, EventArgs e)
        {
            // Clears tooltips from every help icon, so each icon must be clicked again before its
            // tip shows.
            toolTip1.RemoveAll();
        }

        private void btnSaveBkpset_Click(object sender, EventArgs e)
        {
            // The success message appears only when every step of SaveBackupSet returned true.
            if (SaveBackupSet())
            {
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_SAVE_SUCCESS"));
            }

        }

        private void btnDeleteBkpset_Click(object sender, EventArgs e)
        {
            IDComponent.Utility.Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);

            string BackupSetName = string.Empty;
            try
            {
                // Uses the same "[Local]" suffix rule as saving, so the radio choice decides which
                // set is deleted.
                if (rbLocalBackup.Checked)
                {
                    BackupSetName = Constants.SHP_BKPSET + "[Local]";
                }
                else
                {
                    BackupSetName = Constants.SHP_BKPSET;
                }
                if (MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE"), BackupSetName), string.Empty, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    string TempBackupsetPath = string.Format("{0}\\{1}\\{2}\\{3}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName, IBSPBKPSETINI);

                    // Only after the set is removed from the backup-set list are the INI deleted,
                    // the buttons hidden, the checks and path cleared, and the job removed.
                    if (util.RemoveBackupSet(BackupSetName, BackupSetType.SHAREPOINT, ApplicationDetails.UserName))
                    {
                        Util.DeleteFileEx(TempBackupsetPath);
                        btnDeleteBkpset.Visible = false;
                        btnSaveBkpset.Visible = false;

                        // Unchecking each top-level node raises AfterCheck, which also clears its
                        // loaded children.
                        foreach (TreeNode node in trvSPBackup.Nodes)
                        {
                            node.Checked = false;
                        }
                        txtLocalBackupLoc.Text = string.Empty;

                        if (RefreshSchedulerScreen != null)
                        {
                            RefreshSchedulerScreen();
                        }

                        // The scheduled job is removed after the scheduler view has been asked to
                        // refresh.
                        util.RemoveBackupJob(BackupSetName, BackupSetType.SHAREPOINT, ApplicationDetails.UserName);
                    }
                }
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in btnDeleteBkpset_Click. Reason : " + ex.ToString());
                return;
            }
        }

        /// <summary>
        /// Re-checks nodes named in the saved INI: web applications and site collections are
        /// '#'-separated backslash paths, and folder lines hold a base path followed by
        /// '#'-separated folder names.
        /// </summary>
        private void SetStoredValues()
        {
            string temp = string.Empty;
            IDComponent.Utility.Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            string StrBackupsetPath = string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName);

            string Webapplication = string.Empty;
            util.ReadUserProfile(StrBackupsetPath, IBSPBKPSETINI, "SPWebapplication", "Backup", ref Webapplication);
            // Example: "App1#App2#" gives two entries; entries of two characters or fewer are
            // skipped.
            string[] webApps = Webapplication.Trim().Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in webApps)
            {
                if (item.Length > 2)
                {
                    CheckUncheckTree(trvSPBackup.Nodes, item);
                }
            }

            string Webcollection = string.Empty;
            // Site entries were written as '#'-prefixed FullPath values, e.g. "#App1\Site1", so
            // each splits into a backslash path for CheckUncheckTree.
            util.ReadUserProfile(StrBackupsetPath, IBSPBKPSETINI, "SPSites", "Backup", ref Webcollection);
            string[] webSites = Webcollection.Trim().Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in webSites)
            {
                if (item.Length > 2)
                {
                    CheckUncheckTree(trvSPBackup.Nodes, item);
                }
            }

            // Reads the whole INI as text to find every "folders=" line, since each folder group
            // sits in its own section.
            util.Read_File_ASCII(StrBackupsetPath, IBSPBKPSETINI, ref temp);

            List<string> folders = temp.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                                       .Where(item => item.StartsWith("folders=")).Select(item => item.Replace("folders=", string.Empty)).ToList();

            foreach (string folder in folders)
            {
                // From "App1\Site1\Docs#Docs#Pics", the base is "App1\Site1\" and the names after
                // the first '#' are Docs and Pics, giving "App1\Site1\Docs" and "App1\Site1\Pics".
                string folderPath = folder.Substring(0, folder.LastIndexOf('\\') + 1); // Remove the selected child path

                foreach (string item in folder.Substring(folder.IndexOf('#')).Split(new string[] { "#" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    CheckUncheckTree(trvSPBackup.Nodes, folderPath + item);
                }
            }
        }

        private void CheckUncheckTree(TreeNodeCollection nodes, string text)
        {
            // Walks a backslash path one segment per level, matching trimmed node text; a matching
            // unchecked node is expanded, which loads its children through BeforeExpand, and the
            // last segment's node is checked.
            string[] textSegments = text.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            if (textSegments.Length == 0) return;

            foreach (TreeNode node in nodes)
            {
                if (node.Text.Trim().Equals(textSegments[0].Trim()))
                {
                    // An already checked node is not descended into, since checking it already
                    // propagated to its subtree; it is simply checked again.
                    if (textSegments.Length > 1 && !node.Checked)
                    {
                        node.Expand();
                        // Drops the first segment, e.g. "App1\Site1\Docs" becomes "Site1\Docs".
                        CheckUncheckTree(node.Nodes, text.Substring(text.IndexOf('\\') + 1));
                    }
                    else
                        node.Checked = true;

                    break;
                }
            }
        }

        /// <summary>
        /// Traverse tree view Add/Remove node ToList
        /// </summary>
        /// <param name="Bksetsave"></param>
        private void TraverseTreeView(string Bksetsave)
        {
            // Writes the tree into the INI: fully checked web applications go to SPWebapplication,
            // while unchecked ones are searched by VisitChildNodes for checked sites and folders;
            // any exception is swallowed.
            try
            {
                string strwebapp = string.Empty;

                foreach (TreeNode trvNode in this.trvSPBackup.Nodes)
                {
                    if (trvNode.Tag is SPNode)
                    {
                        SPNode spNode = trvNode.Tag as SPNode;
                        // A web application counts only when it is checked and CheckTriState finds
                        // no unchecked child.
                        if ((trvNode.Checked) && (!this.CheckTriState(trvNode)) && (spNode.Type == SPNodeType.WebApp))
                        {
                            strwebapp = strwebapp + spNode.Text.Trim() + "#";
                        }
                        // Checked web applications are not descended into, so their sites and
                        // folders are not listed separately.
                        if (!trvNode.Checked)
                        {
                            foreach (TreeNode child in trvNode.Nodes)
                            {
                                VisitChildNodes(child);
                            }
                        }
                    }

                }

                // Example: checked applications A and B give "A#B#".
                WritePrivateProfileString("SPWebapplication", "Backup", strwebapp, Bksetsave);

                string serversite = string.Empty;
                for (int i = 0; i < list.Count; i++)
                {
                    // Each site path is prefixed with '#', e.g. "#A\S1#A\S2".
                    serversite = serversite + "#" + list[i].ToString().Trim();
                }

                WritePrivateProfileString("SPSites", "Backup", serversite, Bksetsave);

                if (hshTable.Count > 0)
                {

                    string folderkeys = "";
                    IDictionaryEnumerator enumerator = hshTable.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        string foldervalue = enumerator.Value.ToString();
                        string folderkey = enumerator.Key.ToString();
                        // Each parent text becomes a section with key "folders", and its name is
                        // appended to the SPFolder keys list, e.g. "#Docs#Lists".
                        WritePrivateProfileString(enumerator.Key.ToString().Trim(), "folders", foldervalue.Trim(), Bksetsave);
                        folderkeys = folderkeys.Trim() + "#" + folderkey;
                    }

                    WritePrivateProfileString("SPFolder", "keys", folderkeys.Trim(), Bksetsave);
                    // Emptied after writing; Savebackupset also clears it before each traversal.
                    hshTable.Clear();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns true when at least one direct child, placeholder included, is unchecked; a node
        /// with no children returns false, as does any exception.
        /// </summary>
        private bool CheckTriState(TreeNode node)
        {
            bool bReturnVal = false;
            try
            {
                List<TreeNode> lstNodes = node.Nodes.Cast<TreeNode>().Where(trNode => trNode.Checked == true).ToList();
                if (lstNodes != null && lstNodes.Count != node.Nodes.Count)
                {
                    bReturnVal = true;
                }
            }
            catch
            {

            }
            return bReturnVal;
        }

        /// <summary>
        /// Visit tree view child node
        /// </summary>
        /// <param name="node"></param>
        private void VisitChildNodes(TreeNode node)
        {
            // Records checked site and folder nodes that lie beneath an unchecked ancestor.
            if (node.Tag is SPNode)
            {
                SPNode spNode = node.Tag as SPNode;
                // A node with exactly one child takes that child's state; the assignment raises
                // AfterCheck, which also updates the parents.
                if (node.Nodes.Count == 1)
                {
                    node.Checked = node.Nodes[0].Checked;
                }
                // A node is recorded only when it and all its children are checked, its text is
                // not empty and its parent is partly checked, e.g. site S1 checked beside an
                // unchecked S2.
                if ((node.Checked) && (!this.CheckTriState(node)) && (!(string.IsNullOrEmpty(node.Text))) && (this.CheckTriState(node.Parent)))
                {
                    if (spNode.Type == SPNodeType.SPSite)
                    {
                        // FullPath joins node texts with backslashes, e.g. "App1\S1".
                        list.Add(node.FullPath);
                    }
                    // Folders whose parent is unchecked are grouped under the parent's text: the
                    // first adds "FullPath#Name", and each later sibling appends "#Name".
                    if ((spNode.Type == SPNodeType.Folder) && (!node.Parent.Checked))
                    {
                        if (hshTable.Contains(node.Parent.Text.ToString()))
                        {
                            string previousValue = hshTable[node.Parent.Text].ToString();
                            hshTable.Remove(node.Parent.Text);
                            previousValue = previousValue + "#" + node.Text;
                            hshTable.Add(node.Parent.Text, previousValue);
                        }
                        else
                        {
                            hshTable.Add(node.Parent.Text, node.FullPath + "#" + node.Text);
                        }
                    }
                }
                // Checked nodes end the descent; only unchecked ones are searched further.
                if (!node.Checked)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        VisitChildNodes(child);
                    }
                }

            }
        }

        /// <summary>
        /// Get Recursive Paths between two Nodes
        /// </summary>
        /// <param name="treeNode"></param>
        /// <returns></returns>
        private string GetRecursivePath(TreeNode treeNode)
        {
            // Builds a '/'-separated path from the node upward, prepending ancestor texts, e.g.
            // "Docs" gives "Docs/", and a parent "Lists" makes it "Lists/Docs/"; a node whose text
            // is "/" wraps the current path in slashes.
            string strSubURL = string.Empty;
            SPNode _treeNode = null;

            try
            {
                // Get fullpath between the selected nodes

                do
                {
                    if (treeNode.Text.ToString() != "/")
                    {
                        if (!(string.IsNullOrEmpty(strSubURL)))
                        {

                            if (strSubURL.EndsWith("/"))
                            {
                                strSubURL = treeNode.Text + "/" + strSubURL;
                            }
                            else
                            {
                                strSubURL = treeNode.Text + "/" + strSubURL + "/";
                            }
                        }
                        else
                        {
                            strSubURL = treeNode.Text + "/";
                        }
                    }
                    else
                    {
                        strSubURL = "/" + strSubURL + "/";
                    }

                    treeNode = treeNode.Parent;
                    if (treeNode.Tag is SPNode)
                    {
                        _treeNode = treeNode.Tag as SPNode;
                    }
                    // Stops at an ancestor whose SPNode Tag reads "SPWeb"; otherwise it goes on
                    // only while the Tag starts with "SP_XML" and is not "SPWebapplication", and
                    // an exception returns the path built so far.
                    if (_treeNode.Tag != null)
                    {
                        if (_treeNode.Tag.ToString() == "SPWeb")
                        {
                            break;
                        }
                    }

                } while (!(_treeNode.Tag.ToString() == "SPWebapplication") && _treeNode.Tag.ToString().Substring(0, 6) == "SP_XML");

                // Ensures a leading slash, e.g. "Docs/" becomes "/Docs/".
                string sstringithout = strSubURL.Substring(0, 1);
                if (sstringithout != "/")
                {
                    strSubURL = "/" + strSubURL;
                }

            }
            catch
            {

            }
            return strSubURL;
        }

        /// <summary>
        /// Get Parent If child Node is selected
        /// </summary>
        /// <param name="treeNode"></param>
        /// <returns></returns>
        private string GetRecursiveParent(TreeNode treeNode)
        {
            // For a Content node, climbs to the first SPSite or WebApp ancestor and returns its
            // text; any other node returns its own text, and an exception yields an empty string.
            SPNode _treeNode = null;
            try
            {
                if (treeNode.Tag is SPNode)
                {
                    _treeNode = treeNode.Tag as SPNode;
                }
                if ((_treeNode != null) && (_treeNode.Type == SPNodeType.Content))
                {
                    do
                    {
                        treeNode = treeNode.Parent;
                        if (treeNode.Tag is SPNode)
                        {
                            _treeNode = treeNode.Tag as SPNode;
                        }
                        if ((_treeNode != null) && _treeNode.Type == SPNodeType.SPSite)
                        {
                            break;
                        }
                    } while (_treeNode.Type != SPNodeType.WebApp);
                    return treeNode.Text.ToString();
                }
                else
                {
                    return treeNode.Text.ToString();
                }
            }
            catch
            {

            }

            return string.Empty;

        }

        /// <summary>
        /// Rewrites the backup-set INI at backupsetpath from the current tree and appends the
        /// backup location; every exception is swallowed.
        /// </summary>
        private void Savebackupset(string backupsetpath, string backuplocation)
        {
            try
            {
                string tempstatus = "";
                try
                {
                    // Reads the first line of IBCOMMON\IBShpstatus.txt under the startup folder;
                    // unless it is "1" the INI is deleted, and a missing file throws into the
                    // inner catch, which skips the delete.
                    using (StreamReader backupreader = new StreamReader((Application.StartupPath) + "\\IBCOMMON\\IBShpstatus.txt"))
                    {
                        tempstatus = backupreader.ReadLine();
                        backupreader.Close();
                    }

                    if (tempstatus != "1")
                    {
                        File.Delete((backupsetpath));
                    }
                }

                catch
                {
                }

                // Clears the shared collectors before the traversal fills them.
                list.Clear();
                hshTable.Clear();
                this.TraverseTreeView(backupsetpath);
                // Writes "1" to IBSharepointstatus.txt in the startup folder once the traversal is
                // done.
                using (StreamWriter sw = File.CreateText((Application.StartupPath) + "\\IBSharepointstatus.txt"))
                {
                    sw.Write("1");
                    sw.Close();
                }

                if (backupsetpath != "")
                {
                    // Adds the location under [BackupPath] after the tree sections are written.
                    WritePrivateProfileString("BackupPath", "Backup Location", backuplocation, backupsetpath);
                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Win32 INI writer used for every section written by TraverseTreeView and Savebackupset;
        /// it creates the file when it does not exist.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [System.Runtime.InteropServices.DllImport("kernel32")]
        static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        private enum BackupType { OnlineBackup, LocalBackup, Both }

        /// <summary>
        /// Sets the path row up for online backup; Launch also calls it directly, since setting
        /// Checked to its current value raises no event.
        /// </summary>
        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                cmbLocalEncrypt.Enabled = false;
                BackupTypeValue = BackupType.OnlineBackup;
                lblLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SHPT_ONLINE_BKP_PATH");
                txtLocalBackupLoc.Left = lblLocalBkpPath.Right + 5;
                // Fills the space from the label to 5 pixels left of the browse button, e.g. label
                // right 250 and button left 654 give left 255 and width 394.
                txtLocalBackupLoc.Width = btnLocalBkpLoc.Left - txtLocalBackupLoc.Left - 5;
                btnLocalBkpLoc.Enabled = true;
                // Restores the location read from the saved backup-set data in Launch.
                txtLocalBackupLoc.Text = string.IsNullOrEmpty(strTempBackupLocation) ? string.Empty : strTempBackupLocation;
                
                if (VersionInfoVisibleChanged != null)
                {
                    this.VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch { }
        }

        private void rbLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // A null sender, from the direct call in Launch, counts as local; the Both radio
                // is hidden by the designer but still wired to this handler.
                if (sender == null || (sender as RadioButton).Name == rbLocalBackup.Name)
                {
                    BackupTypeValue = BackupType.LocalBackup;
                }
                else if ((sender as RadioButton).Name == rbBothBackup.Name)
                {
                    BackupTypeValue = BackupType.Both;
                }
                cmbLocalEncrypt.Enabled = true;
                // With "Do not encrypt" chosen, a configured portable drive letter fills the path
                // and browsing is disabled; with encryption the path is cleared and browsing
                // enabled.
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    lblLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SHPT_LOCAL_BKP_PATH");
                    string getBackupDrive = string.Empty;
                    // Uses the shared util field set in Launch.
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON" + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref getBackupDrive);
                    if (getBackupDrive.Length > 0)
                    {
                        getBackupDrive = getBackupDrive[0].ToString();
                        txtLocalBackupLoc.Text = getBackupDrive + ":\\";
                        btnLocalBkpLoc.Enabled = false;
                    }
                }
                else
                {
                    lblLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SHPT_LOCAL_ENC_BKP_PATH");
                    txtLocalBackupLoc.Text = string.Empty;
                    btnLocalBkpLoc.Enabled = true;
                }
                txtLocalBackupLoc.Left = lblLocalBkpPath.Right + 5;
                txtLocalBackupLoc.Width = btnLocalBkpLoc.Left - txtLocalBackupLoc.Left - 5;

                if (VersionInfoVisibleChanged != null)
                {
                    this.VersionInfoVisibleChanged(this, new VersionInfoArgs(true));
                }
            }
            catch { }
        }

        private void btnBrowseRestore_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFolderBrowseDialog localBrowse = new LocalFolderBrowseDialog();
                localBrowse.IncludeNetworkDrive = true;
                localBrowse.Caption = string.Format(LocalizationUtility.GetLocalizationString("MSG_SHP_SEL_BKP_DIR"), IBIDSHAREPOINTBKSET);
                DialogResult localBrowseResult = DialogResult.Cancel;
                // Repeats the dialog until the user cancels or picks a folder whose path ends with
                // the backup-folder name, warning after each wrong pick.
                do
                {
                    localBrowseResult = localBrowse.ShowDialog();
                    if (localBrowseResult == DialogResult.OK && !localBrowse.SelectedFolder.EndsWith(IBIDSHAREPOINTBKSET))
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SHP_SEL_BKP_DIR"), IBIDSHAREPOINTBKSET));
                    }
                } while (localBrowseResult == DialogResult.OK && !localBrowse.SelectedFolder.EndsWith(IBIDSHAREPOINTBKSET));
                if (localBrowseResult == DialogResult.OK)
                {
                    txtRestoreTmpLoc.Text = localBrowse.SelectedFolder;
                    // Parses the folder's backup INI into top-level nodes for treeView2, giving
                    // each node with children a placeholder.
                    List<SPNode> lstSPNodes = objSharePoint.ParseBackupData(localBrowse.SelectedFolder + "\\" + SPBKPINI);

                    this.treeView2.Nodes.Clear();

                    lstSPNodes.ForEach(spnode =>
                    {
                        TreeNode tNode = new TreeNode(spnode.Text);
                        tNode.Tag = spnode;
                        tNode.ImageIndex = spnode.ImageIndex;

                        if (spnode.HasChildren)
                            tNode.Nodes.Add(string.Empty);
                        this.treeView2.Nodes.Add(tNode);
                    });
                }

            }
            catch { }
        }

        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Attaches the online-backup help text on click; the panel hover handler removes
                // it again.
                toolTip1.SetToolTip(this.pictOnlineBkpHelp, AppResource.ToolTips.GetLocalizationString("MSG_ADV_ONLINE_BKP"));
            }
            catch { }
        }

        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Attaches the local-backup help text on click; the panel hover handler removes it
                // again.
                toolTip1.SetToolTip(this.pictLocalBkpHelp, AppResource.ToolTips.GetLocalizationString("MSG_ADV_LOCAL_BKP"));
            }
            catch { }
        }

        private void btnLocalBkpLoc_Click(object sender, EventArgs e)
        {
            try
            {
                LocalFolderBrowseDialog localBrowse = new LocalFolderBrowseDialog();
                localBrowse.IncludeNetworkDrive = true;
                localBrowse.Caption = LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");
                string NewPath = string.Empty;
                Util util = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                bool bAccess = false;
                // Loops until a folder with write access is chosen, warning on each denied one;
                // cancelling returns with nothing changed.
                do
                {
                    if (localBrowse.ShowDialog() == DialogResult.OK)
                    {
                        NewPath = localBrowse.SelectedFolder;
                        // An empty selection leaves bAccess false and reopens the dialog.
                        if (!string.IsNullOrEmpty(NewPath))
                        {
                            bAccess = util.ChkforWriteAccess_Folder(NewPath);
                            if (!bAccess)
                            {
                                MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), NewPath), string.Empty, MessageBoxFormButtons.OK);
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                } while (!bAccess);

                txtLocalBackupLoc.Text = NewPath;
                // The text box gets the folder itself, while TempShBkupSet.ini records the folder
                // joined with the backup-folder name.
                util.WriteUserProfile(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), SPBKPSETINI, "BackupPath", "Backup Location", localBrowse.SelectedFolder + "\\" + IBIDSHAREPOINTBKSET);
            }
            catch { }
        }

        /// <summary>
        /// Applies the same path logic as the local radio handler whenever the encryption choice
        /// changes, including the SelectedIndex assignment in Launch and while online mode is
        /// selected.
        /// </summary>
        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    lblLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SHPT_LOCAL_BKP_PATH");
                    string getBackupDrive = string.Empty;
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON" + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref getBackupDrive);
                    if (getBackupDrive.Length > 0)
                    {
                        getBackupDrive = getBackupDrive[0].ToString();
                        txtLocalBackupLoc.Text = getBackupDrive + ":\\";
                        btnLocalBkpLoc.Enabled = false;
                    }
                }
                else
                {
                    lblLocalBkpPath.Text = LocalizationUtility.GetLocalizationString("LBL_SHPT_LOCAL_ENC_BKP_PATH");
                    txtLocalBackupLoc.Text = string.Empty;
                    btnLocalBkpLoc.Enabled = true;
                }
                txtLocalBackupLoc.Left = lblLocalBkpPath.Right + 5;
                txtLocalBackupLoc.Width = btnLocalBkpLoc.Left - txtLocalBackupLoc.Left - 5;
            }
            catch { }

        }
    }
}
