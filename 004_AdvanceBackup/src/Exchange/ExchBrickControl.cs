/*
 * A user control for mail-server brick-level work: in backup mode the user checks mailboxes or
 * databases in a tree, and in restore mode the user picks one mailbox and a PST file. Launch
 * detects the server version and sets the layout for the chosen mode. It then loads the tree on a
 * plain thread while the UI thread pumps messages, and finally restores earlier check marks.
 * btnNext_Click turns the tree, filters, folder list and path into a record of fields joined by
 * "\b\b" and writes it to per-user files and an ini profile. In backup mode it also registers a
 * backup set and raises LaunchSchedulerScreen; in restore mode it hands off to
 * DoBricklevelRestore, which runs external programs on bgRestore. Shared fields carry state
 * between these steps: ExchVersion, IsBackupOp, g_bClusterExch, strRestoreMailBox,
 * g_sExchBrickTmpPath and the cached mailbox table. ApplicationDetails must be set before Launch,
 * and Launch must run before the other handlers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.DirectoryServices;
using System.Net;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
using AdvanceBackup.Properties;
using UserControls.Utility;
using IDComponent.Localization;

namespace AdvanceBackup.Exchange
{

    public partial class ExchBrickControl : UserControl
    {
        /// <summary>
        /// These are resource lookups resolved once at type initialisation. EXCHBRICKINI names the
        /// per-user profile file that receives the restore target, the session log paths and the
        /// remembered online and local backup paths.
        /// </summary>
        public static string EXCHBRICKINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBIDEXCHBRICKINI");
        /// <summary>
        /// This path fragment is appended to the application path and run with "RegisterRedemption"
        /// before a restore starts.
        /// </summary>
        public static string IBREGEXE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERA_BRIVEDOR_REGEXE");
        /// <summary>
        /// Launch fills this from version detection, and 0 means no server was detected. The values
        /// 2003, 2007, 2010 and 2013 choose the tree loader, the record layout and the restore
        /// program.
        /// </summary>
        private long ExchVersion = 0;
        /// <summary>
        /// Launch copies its IsBackup argument here. The value switches how browsing, painting, the
        /// Next handler and saving behave.
        /// </summary>
        private bool IsBackupOp = false;
        /// <summary>
        /// This worker runs the external restore programs off the UI thread. RunWorkerAsync throws
        /// while the worker is busy, so DoBricklevelRestore disables the buttons that could start a
        /// second run.
        /// </summary>
        BackgroundWorker bgRestore = null;
        BackgroundWorker bgLoadExchBrick = null;
        private static string ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
        /// <summary>
        /// These are fixed file names under the user's data folder. EXCHBRICKBKSET can get a
        /// cluster server suffix, for example "ExchBrickBKSet_MBX02.txt" for server MBX02.
        /// </summary>
        public const string BRICKRSTSTATUS = "IBExchBrickRestoreStatus.txt";
        public const string BRICKRESTORE = "IBExchBrickRestore.txt";
        public const string EXCHBRICKBKSET = "ExchBrickBKSet.txt";
        public const string EXCHBRICKRSTSET = "ExchBrickRstSet.txt";

        public string IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        public string IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
        private string IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
        private string IBIDEXCHBRICKBKSET = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBIDEXCHBRICKBKSET");
        /// <summary>
        /// Launch creates this object. It is used for version detection and for loading 2003 data.
        /// </summary>
        private ExchangeServer objExchangeServer = null;
        /// <summary>
        /// btnNext_Click copies the chosen PST path here only for cluster setups or versions 2010
        /// and 2013. bgRestore_DoWork quotes it into the ClusterRestore command.
        /// </summary>
        string g_sExchBrickTmpPath = string.Empty;
        /// <summary>
        /// Three places write this flag: the 2010 loader when it finds more than one server,
        /// btnNext_Click from the ClusterEXCH ini value, and the restore worker for 2010 and 2013.
        /// It selects the record layout, the backup set name suffix and the restore command.
        /// </summary>
        private bool g_bClusterExch;
        /// <summary>
        /// These are standard tree-view message constants used by HideCheckBox. TVM_SETITEM is
        /// 0x1100 + 63 = 0x113F, and the mask 0xF000 covers the state-image bits that hold a node's
        /// checkbox image index.
        /// </summary>
        public const Int32 TVIF_STATE = 0x0008;
        public const Int32 TVIS_STATEIMAGEMASK = 0xF000;
        public const Int32 TV_FIRST = 0x1100;
        public const Int32 TVM_SETITEM = TV_FIRST + 63;
        /// <summary>
        /// btnNext_Click sets this to the selected node's text before the restore worker starts.
        /// The worker then quotes it into the ClusterRestore command line.
        /// </summary>
        string strRestoreMailBox = string.Empty;
        /// <summary>
        /// Launch sets this to the remembered online backup path, and rbOnlineBackup_CheckedChanged
        /// puts it back into the path box when Online is chosen.
        /// </summary>
        string strTempBackupLocation = string.Empty;
        /// <summary>
        /// This cache is filled by the 2010 loader. Its keys are a server name, which gives a
        /// database list, and "server\database", which gives a mailbox list. Changing the server in
        /// the combo rebuilds the tree from this cache without reloading from the server.
        /// </summary>
        System.Collections.Hashtable m_MailboxesVSS = new System.Collections.Hashtable();
        /// <summary>
        /// This native message call is used by HideCheckBox to change a tree node's state image
        /// directly.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The enum mirrors which backup radio button is on. BackupTypeValue is updated by the
        /// radio handlers.
        /// </summary>
        private enum BackupType
        {
            OnlineBackup = 0,
            LocalBackup = 1,
            Both = 2
        }

        /// <summary>
        /// This is a re-entry guard for tvExchBrick_AfterCheck. It is cleared while a parent's
        /// check state is set from code, so the parent's own AfterCheck does not cascade back down
        /// over its children.
        /// </summary>
        bool bCall = true;

        private BackupType BackupTypeValue = BackupType.OnlineBackup;
        /// <summary>
        /// Launch creates this helper. rbLocalOrBothBackup_CheckedChanged and
        /// cmbLocalEncrypt_SelectedIndexChanged read the profile through it, so before Launch runs
        /// their reads fail inside their empty catch blocks.
        /// </summary>
        IDComponent.Utility.Util util = null;
        /// <summary>
        /// Launch sets this true before starting the 2003 or 2007 loader thread, and the loader
        /// clears it when the server returns no data. Launch reads it only after the thread has
        /// ended.
        /// </summary>
        private bool isEISRunning = false;
        /// <summary>
        /// This plays the same role for the 2010 and 2013 loader: it is cleared when no mailboxes
        /// come back, and Launch then reports that the server is not installed.
        /// </summary>
        private bool isExchInstalled = false;

        /// <summary>
        /// The loader threads wrap tree-filling calls in this delegate so that Invoke runs them on
        /// the control's UI thread.
        /// </summary>
        public delegate void MethodInvokerDelegate();

        /// <summary>
        /// The designer builds the controls first, then both workers get their handlers. For any
        /// chosen language other than en-US, the control texts are re-rendered from localized
        /// resources.
        /// </summary>
        public ExchBrickControl()
        {
            InitializeComponent();
            bgRestore = new System.ComponentModel.BackgroundWorker();
            bgRestore.DoWork += new DoWorkEventHandler(bgRestore_DoWork);
            bgRestore.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgRestore_RunWorkerCompleted);

            bgLoadExchBrick = new System.ComponentModel.BackgroundWorker();
            bgLoadExchBrick.DoWork += new DoWorkEventHandler(bgLoadExchBrick_DoWork);
            bgLoadExchBrick.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgLoadExchBrick_RunWorkerCompleted);
            if (LocalizationResourceManager.Instance.UserChosenLanguage != "en-US")
            {
                LocalizationUtility.RenderControls(this);
            }
        }

        /// <summary>
        /// The method builds a TVITEM that asks for state 0 under the state-image mask and sends
        /// TVM_SETITEM to the tree's window. This clears the node's state-image index, so the tree
        /// draws no checkbox for that node. Both the node and the tree need handles, which exist
        /// only once the control is created.
        /// </summary>
        void HideCheckBox(TreeNode node)
        {
            try
            {
                TVITEM tvi = new TVITEM();
                tvi.hItem = node.Handle;
                tvi.mask = TVIF_STATE;
                tvi.stateMask = TVIS_STATEIMAGEMASK;
                tvi.state = 0;
                // The structure is copied into unmanaged memory sized by Marshal.SizeOf, because
                // the native control reads the item fields through the lParam pointer.
                IntPtr lparam = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(tvi));
                System.Runtime.InteropServices.Marshal.StructureToPtr(tvi, lparam, false);
                SendMessage(node.TreeView.Handle, TVM_SETITEM, IntPtr.Zero, lparam);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The handler hides the checkbox only on the node whose key is "ROOT", comparing
        /// upper-cased and trimmed, which matches the key the fill methods give the server node. It
        /// then lets the tree draw every node in the default way.
        /// </summary>
        private void tvExchBrick_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                if (e.Node.Name.ToString().ToUpper().Trim() == "ROOT")
                {
                    HideCheckBox(e.Node);
                }
                e.DrawDefault = true;
            }
            catch
            {
            }
        }

        void bgLoadExchBrick_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        void bgLoadExchBrick_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// The host must set this before Launch or any click. AppDataPath, ExePath and UserName
        /// from it go into every file and profile path in this control.
        /// </summary>
        public AppDetails ApplicationDetails
        {
            get;
            set;
        }

        /// <summary>
        /// The method strokes and fills a rounded rectangle inset by the pen width. CornerRadius is
        /// passed as the arc's width and height, so it acts as the corner diameter.
        /// </summary>
        private void DrawRoundedRectangle(System.Drawing.Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            try
            {
                // The inset is the pen width rounded up, so a 1.0 pen moves each edge in by 1
                // pixel and a 1.5 pen by 2 pixels, keeping the stroke inside the bounds.
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));

                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);

                DrawPen.StartCap = DrawPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

                // The four arcs run clockwise from the top-left corner (start angles 180, 270, 0
                // and 90 degrees). CloseAllFigures joins them with straight edges into one closed
                // outline.
                gp.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gp.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gp.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gp.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gp.CloseAllFigures();

                gfx.FillPath(new SolidBrush(FillColor), gp);
                gfx.DrawPath(DrawPen, gp);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The handler draws a thin outline around the panel that raised the event. For a 400x320
        /// panel, the rectangle (-1,-1,401,321) is inset by 1 to (0,0,399,319), which lies just
        /// inside the client area.
        /// </summary>
        private void panelsPaint(object sender, PaintEventArgs e)
        {
            try
            {
                // In backup mode the panels get no outline.
                if (IsBackupOp)
                {
                    return;
                }
                Graphics gfx = e.Graphics;
                Rectangle r = new Rectangle(-1, -1, (sender as Panel).Width + 1, (sender as Panel).Height + 1);
                Pen p = new Pen(Color.FromArgb(120, 150, 166));
                DrawRoundedRectangle(gfx, r, 1, p, Color.Transparent);
                p.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The handler builds the 2010/2013 tree from the cached table. For example, if
        /// table["SRV1"] is "DB1\bDB2\b" and table["SRV1\DB1"] is "alice\bbob\b", the result is
        /// SRV1 (key ROOT), then DB1 and DB2 (key MB_), with alice and bob under DB1 (key US_).
        /// Each mailbox gets one blank child, so the tree shows an expand arrow and
        /// tvExchBrick_AfterExpand can load on demand.
        /// </summary>
        private void FillExchBrickTreeView(string sServerName, Hashtable exchangeDataTable)
        {
            string sServervalue = string.Empty;
            Hashtable checkDbAvail = new Hashtable();
            try
            {
                tvExchBrick.Nodes.Clear();
                sServervalue = sServerName;
                TreeNode ServerNode = tvExchBrick.Nodes.Add("ROOT", sServervalue);
                // If the server name is not a key in the table, ToString on the missing value
                // throws. The catch then leaves the cleared tree with only the root node.
                string[] splStr = exchangeDataTable[sServervalue].ToString().Split((char)'\b');
                foreach (string sDBName in splStr)
                {
                    if (sDBName != string.Empty)
                    {
                        // The node keys "MB_" and "US_" are the three-character prefixes that
                        // GetCheckedNodes writes into the saved record. SetStoredValues strips
                        // them again with Substring(3).
                        ServerNode.Nodes.Add("MB_", sDBName);
                        if (exchangeDataTable[sServerName + "\\" + sDBName] != null)
                        {
                            string[] splus = exchangeDataTable[sServerName + "\\" + sDBName].ToString().Split((char)'\b');

                            foreach (string smbname in splus)
                            {
                                // Blank entries come from the trailing '\b' separator and are
                                // skipped. Each mailbox is added under the database node added
                                // last.
                                if (smbname != "")
                                    ServerNode.Nodes[ServerNode.Nodes.Count - 1].Nodes.Add("US_", smbname).Nodes.Add(string.Empty);
                            }
                        }
                    }
                }

                for (int i = 0; i < tvExchBrick.Nodes[0].Nodes.Count; i++)
                {
                    tvExchBrick.Nodes[i].Expand();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The handler builds the 2003/2007 tree, where names are separated by '#' and each storage
        /// group's mailbox list is keyed by the group name alone. For example, table["SRV1"] =
        /// "SG1#" and table["SG1"] = "alice#bob#" give SRV1, then SG1 (key SG_), then alice and bob
        /// (key MB_), each with a blank placeholder child.
        /// </summary>
        private void FillExchangeTreeView(string sServerName, Hashtable exchangeDataTable)
        {
            try
            {
                tvExchBrick.Nodes.Clear();
                TreeNode ServerNode = tvExchBrick.Nodes.Add("ROOT", sServerName);
                string[] splStr = exchangeDataTable[sServerName].ToString().Split((char)'#');
                foreach (string sStorageName in splStr)
                {
                    if (sStorageName != string.Empty)
                    {
                        ServerNode.Nodes.Add("SG_", sStorageName);
                        // A storage group with no entry of its own in the table throws here. The
                        // catch keeps the nodes added so far.
                        string[] swoq = exchangeDataTable[sStorageName].ToString().Split((char)'#');
                        foreach (string sUser in swoq)
                        {

                            if (sUser != string.Empty)
                            {
                                ServerNode.Nodes[ServerNode.Nodes.Count - 1].Nodes.Add("MB_", sUser).Nodes.Add(string.Empty);
                            }
                        }
                    }
                }

                // The root is expanded only when at least one storage group was added.
                if (tvExchBrick.Nodes[0].Nodes.Count > 0)
                    tvExchBrick.Nodes[0].Expand();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The method walks the tree and returns one line per checked node, made of the node key
        /// plus its path without the server segment. A checked node stands for its whole subtree,
        /// so its descendants are not listed. Lines are added with AppendLine, and callers split on
        /// '\r' and '\n' with empty entries removed.
        /// </summary>
        protected string GetCheckedNodes(TreeNodeCollection tnc)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                foreach (TreeNode tn in tnc)
                {
                    if (tn.Checked)
                    {
                        // For example, a checked mailbox at "SRV1\DB1\alice" with key "US_" gives
                        // "US_DB1\alice", and a checked database "SRV1\DB1" with key "MB_" gives
                        // "MB_DB1".
                        string checkedNodestds = tn.Name + tn.FullPath.Substring(tn.FullPath.IndexOf("\\") + 1);
                        if (checkedNodestds.Length > 0)
                            sb.AppendLine(checkedNodestds);
                    }
                    string csb = "";
                    // A key cannot equal both "SG_" and "MB_", so this test reduces to the node
                    // being unchecked. Recursion happens under every unchecked node and under no
                    // checked one.
                    if (((!tn.Checked) && (tn.Name != "SG_")) || ((!tn.Checked) && (tn.Name != "MB_")))
                    {
                        csb = GetCheckedNodes(tn.Nodes);
                    }
                    if (csb.Length > 0)
                    {
                        sb.AppendLine(csb);
                    }
                }
                return sb.ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// The method returns true when the node has no children. Any exception is treated as "not
        /// all checked".
        /// </summary>
        private bool IsAllChildChecked(TreeNode currentNode)
        {
            try
            {
                foreach (TreeNode node in currentNode.Nodes)
                {
                    if (!node.Checked)
                        return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Checks or unchecks all child nodes to match the given state
        /// </summary>
        private void CheckChildren_ParentSelected(TreeNode node, bool isChecked)
        {
            // Nodes with blank text are the lazy-load placeholders; they are skipped, so a
            // placeholder never carries a check mark. Recursion goes to the full depth of the
            // subtree.
            try
            {
                foreach (TreeNode item in node.Nodes)
                {
                    if (item.Text.Trim() != "")
                    {
                        item.Checked = isChecked;
                        if (item.Nodes.Count > 0)
                            CheckChildren_ParentSelected(item, isChecked);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// In backup mode the user picks a writable folder for temporary data. In restore mode the
        /// user picks a PST file, and a mapped network drive is rewritten to its UNC path.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);

                if (IsBackupOp)
                {
                    string sTempPath;
                    bool sTempPacthPermissionCheck = false;
                    UserControls.LocalFolderBrowseDialog fbdTempLoc = new UserControls.LocalFolderBrowseDialog();
                    fbdTempLoc.IncludeNetworkDrive = true;
                    fbdTempLoc.Caption = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");
                    // The folder dialog reopens until the chosen folder passes the write check. An
                    // empty selection also reopens it. Cancel returns at once and leaves the path
                    // box unchanged.
                    do
                    {
                        if (fbdTempLoc.ShowDialog() == DialogResult.OK)
                        {
                            sTempPath = fbdTempLoc.SelectedFolder;
                            if (!string.IsNullOrEmpty(sTempPath))
                            {
                                sTempPacthPermissionCheck = objUtil.ChkforWriteAccess_Folder(sTempPath);
                                if (!sTempPacthPermissionCheck)
                                {
                                    UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), sTempPath), string.Empty, UserControls.MessageBoxFormButtons.OK);
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    } while (!sTempPacthPermissionCheck);
                    txtExBrickTmpPath.Text = sTempPath;
                }
                else
                {
                    // In restore mode the dialog is filtered to PST files, and the chosen name's
                    // extension is checked again below.
                    string pstFile = "";
                    UserControls.LocalFileBrowseDialog fdgTemp = new UserControls.LocalFileBrowseDialog();
                    fdgTemp.IncludeNetworkDrive = true;
                    fdgTemp.Filter = "*.pst";
                    fdgTemp.Caption = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BRICK_SELECTPSTFILE");
                    do
                    {
                        if (fdgTemp.ShowDialog() == DialogResult.OK)
                        {
                            pstFile = fdgTemp.FileName.Trim();
                            // The four characters from the last dot are lower-cased, so
                            // "C:\x\Alice.PST" gives ".pst". A name with no dot, or one with fewer
                            // than three characters after the last dot, makes Substring throw, and
                            // the empty catch ends the browse.
                            pstFile = pstFile.Substring(pstFile.LastIndexOf("."), 4).ToLowerInvariant();
                            if (pstFile != ".pst")
                            {
                                UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BRICK_INAVLIDFILE"));
                            }
                            else
                            {
                                // This chained assignment puts the chosen path in the box and
                                // keeps a copy for the drive test below.
                                string sDestPath = txtExBrickTmpPath.Text = fdgTemp.FileName.Trim();
                                string driveStr = sDestPath[0].ToString();
                                // When the first character is a letter on a network drive, the
                                // letter is swapped for the share path. For example,
                                // "Z:\exports\alice.pst" with Z mapped to \\host\share becomes
                                // \\host\share\exports\alice.pst, because Substring(2) drops "Z:".
                                // If no UNC path is found, the drive-letter path stays and the
                                // failure is traced.
                                if (char.IsLetter(driveStr, 0) && new DriveInfo(driveStr).DriveType == DriveType.Network)
                                {
                                    string networkDrive = objUtil.LetterToUNCPath(driveStr);
                                    if (string.IsNullOrEmpty(networkDrive.Trim()))
                                    {
                                        objUtil.Write_Trace("Brick Level Restore: Unable to get the UNC path for destination drive: " + driveStr);
                                    }
                                    else
                                    {
                                        txtExBrickTmpPath.Text = networkDrive + (sDestPath).Substring(2);
                                    }
                                    objUtil.Write_Trace("Brick Level Restore UNC Path: " + txtExBrickTmpPath.Text);
                                }
                            }
                        }
                        else
                        {
                            // Cancel leaves the loop and keeps whatever the path box already held.
                            break;
                        }
                    } while (pstFile != ".pst");

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The StreamWriter is opened on the path without append, so the file is replaced by
        /// Content. The restore flow writes "1" here at the start and "0" when it finishes, and any
        /// I/O error is dropped.
        /// </summary>
        public static void WriteExchangeStatus(string Path, string Content)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(Path))
                {
                    sw.Write(Content);
                    sw.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The caller is blocked until the child process exits. Standard output is read to the end
        /// first, so the child cannot stall on a full output pipe, and exit is then polled every 1
        /// ms. A failure to start returns quietly, as if the run had finished.
        /// </summary>
        public void ExecuteShellforSQlExchange(string Executepath, string sCmdLine)
        {
            try
            {
                Process Proc = Process.Start(new ProcessStartInfo(Executepath, sCmdLine)
                {
                    UseShellExecute = false,
                    ErrorDialog = false,
                    CreateNoWindow = true,
                    RedirectStandardOutput = true
                });
                StreamReader srOutput = Proc.StandardOutput;
                srOutput.ReadToEnd();
                do
                {
                    System.Threading.Thread.Sleep(1);
                } while (!Proc.HasExited);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The method prepares and starts a restore. It records the PST path and two session log
        /// paths in the user's profile, runs the registration step, resets the status and marker
        /// files and writes status "1". It then shows the progress label, disables the buttons and
        /// hands the program and argument pair to bgRestore.
        /// </summary>
        private void DoBricklevelRestore(string applicationpath, string Destinationpath, string username, string sessionfilename)
        {
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            try
            {
                System.DateTime myDateTime = System.DateTime.Now;
                // The timestamp format is month-day-year, two spaces, then hour-minute-second, all
                // joined with hyphens so it can be part of a file name. It names this restore's
                // session log.
                string sqlDateString = string.Format("{0:MM-dd-yyyy  HH-mm-ss}", myDateTime);
                util.Write_Trace("Started Exchange Server brick level Restore");
                // Three keys go to the per-user profile: EXCHRESTORE holds the PST path,
                // SessionLog a timestamped log under Session, and MainSessionLog a log named by
                // the caller.
                util.WriteUserProfile(applicationpath + "\\" + IBCOMMON + "\\" + username, EXCHBRICKINI, ELMERAIDRIVE, "EXCHRESTORE", Destinationpath);
                util.WriteUserProfile(applicationpath + "\\" + IBCOMMON + "\\" + username, EXCHBRICKINI, ELMERAIDRIVE, "SessionLog", applicationpath + "\\IBCOMMON\\Session\\" + IDComponent.Utility.Constants.EXCH_BRICK_BKPSET + sqlDateString);
                util.WriteUserProfile(applicationpath + "\\" + IBCOMMON + "\\" + username, EXCHBRICKINI, ELMERAIDRIVE, "MainSessionLog", applicationpath + "\\IBCOMMON\\Session\\" + sessionfilename);
                string cmdLine = string.Empty;

                string sExe = "\"" + applicationpath + IDComponent.Utility.Constants.EXCH_BRICK_EXE + "\"";
                string Arg = string.Empty;
                string sRegExe = "\"" + applicationpath + IBREGEXE + "\"" + " RegisterRedemption";

                string exchver = string.Empty;
                util.ReadUserProfile(ApplicationDetails.AppDataPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ExchVersion", ref exchver);
                if (exchver != "2013" || exchver != "2010")
                {
                    ExecuteShellforSQlExchange("\"" + applicationpath + IBREGEXE + "\"", " RegisterRedemption");
                }

                // Status and marker files left by a previous restore are deleted first, then an
                // empty IBExchBrickRestore.txt is created in the Session folder. Creation errors
                // are ignored.
                IDComponent.Utility.Util.Delete(false, applicationpath + IBCOMMON + "\\IBExchBrickRestoreStatus.txt");
                IDComponent.Utility.Util.Delete(false, applicationpath + "\\" + IBCOMMON + "\\Session\\restore\\IBExchBrickRestore.txt");
                try
                {
                    System.IO.File.CreateText(applicationpath + "\\" + IBCOMMON + "\\Session\\IBExchBrickRestore.txt").Dispose();
                }
                catch (Exception)
                {
                }

                WriteExchangeStatus(applicationpath + IBCOMMON + "\\IBExchBrickRestoreStatus.txt", "1");

                // This argument string goes with sExe to the worker and is used only on the
                // non-cluster path there.
                Arg = " 1" + username + "3";

                // The progress label is placed 20 pixels below the tree panel, where it stays
                // until the worker completes.
                lblRestoreProgress.Location = new Point(pnlTreeView.Left, pnlTreeView.Bottom + 20);
                lblRestoreProgress.Show();

                // Disabling Restore and Browse prevents a second RunWorkerAsync while the worker
                // is busy and keeps the PST path fixed. IsRestoreInProgress tells the host that a
                // restore is running.
                btnRestore.Enabled = btnBrowse.Enabled = false;
                IsRestoreInProgress = true;
                bgRestore.RunWorkerAsync(new string[] { sExe, Arg });
            }
            catch (Exception Ex)
            {
                util.Write_Trace("Error in DoBricklevelRestore. Reason : " + Ex.ToString());
            }
        }


        /// <summary>
        /// The worker raises this on the UI thread that started it. It runs however DoWork ended,
        /// because DoWork catches every exception, so the label is hidden, the buttons come back
        /// and the status file returns to "0" in every case.
        /// </summary>
        void bgRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            try
            {
                lblRestoreProgress.Hide();
                btnRestore.Enabled = btnBrowse.Enabled = true;
                IsRestoreInProgress = false;
                // ExePath plus IBCOMMON gives the same status file that DoBricklevelRestore wrote
                // "1" to, because btnNext_Click passes ExePath as the application path.
                WriteExchangeStatus(ApplicationDetails.ExePath + IBCOMMON + "\\IBExchBrickRestoreStatus.txt", "0");
                objUtil.Write_Trace("Completed Exchange Server brick level restore for mailbox");
                UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BRICK_RESTORECOMPLETE"));
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in bgRestore_RunWorkerCompleted. Reason :" + Ex.ToString());
            }
        }

        /// <summary>
        /// This runs on the worker thread. For example, with mailbox "alice" and PST
        /// "\\host\share\alice.pst", the cluster command is: ClusterRestore "alice"
        /// "\\host\share\alice.pst". Each program call blocks this thread until that program exits.
        /// </summary>
        void bgRestore_DoWork(object sender, DoWorkEventArgs e)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            try
            {
                if (e.Argument is string[])
                {
                    string[] strargs = e.Argument as string[];
                    
                    string exchver = string.Empty;
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ExchVersion", ref exchver);

                    // Versions 2010 and 2013 force the cluster path whatever the ini said. This
                    // shared flag is written from the worker thread.
                    if (exchver == "2013" || exchver == "2010")
                    {
                        g_bClusterExch = true;
                    }
                        
                    if (g_bClusterExch)
                    {

                        string clusterExePath = "ClusterRestore \"" + strRestoreMailBox + "\" \"" + g_sExchBrickTmpPath + "\"";

                        if (exchver == "2013")
                        {
                            // The version-specific program first runs with "InitiateBkRs", then,
                            // after a 10 ms pause, with the restore command. The second run starts
                            // only after the first has exited.
                            ExecuteShellforSQlExchange(System.IO.Path.Combine(Application.StartupPath, IDComponent.Utility.Constants.EXCH_2013_EXE), "InitiateBkRs");
                            System.Threading.Thread.Sleep(10);
                            ExecuteShellforSQlExchange(System.IO.Path.Combine(Application.StartupPath, IDComponent.Utility.Constants.EXCH_2013_EXE), clusterExePath);
                        }
                        else if (exchver == "2010")
                        {
                            ExecuteShellforSQlExchange(System.IO.Path.Combine(Application.StartupPath, IDComponent.Utility.Constants.EXCH_2010_EXE), "InitiateBkRs");
                            System.Threading.Thread.Sleep(10);
                            ExecuteShellforSQlExchange(System.IO.Path.Combine(Application.StartupPath, IDComponent.Utility.Constants.EXCH_2010_EXE), clusterExePath);
                        }
                        else
                        {
                            // For a cluster setup on any other version, the brick program in the
                            // startup folder gets the same restore command.
                            ExecuteShellforSQlExchange(string.Format("\"{0}{1}\"", Application.StartupPath + "\\", IDComponent.Utility.Constants.EXCH_BRICK_EXE), clusterExePath);
                        }
                    }
                    else
                    {
                        // The non-cluster path runs the program and argument that
                        // DoBricklevelRestore passed in, but only when both are present.
                        if (strargs != null && strargs.Length >= 2)
                            ExecuteShellforSQlExchange(strargs[0], strargs[1]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This is set true when a restore starts and false when it completes, on Reset, and when
        /// Launch opens restore mode.
        /// </summary>
        public bool IsRestoreInProgress
        {
            get;
            set;
        }

        /// <summary>
        /// Both Schedule Now and Restore are wired here. The handler validates the inputs, fills a
        /// Brick_Value from the controls and, for each top-level server node, builds a
        /// "\b\b"-joined record. In backup mode the record and the backup set are saved and the
        /// scheduler is raised. In restore mode a restore set is saved, the PST name is checked
        /// against the mailbox, and the restore starts.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            try
            {
                if (!IsBackupOp)
                {
                    // A restore needs a selected tree node and a chosen PST path before anything
                    // is written.
                    if (tvExchBrick.SelectedNode == null || string.IsNullOrEmpty(tvExchBrick.SelectedNode.FullPath))
                    {
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BRICK_SELMAILBOX"));
                        return;
                    }
                    if (string.IsNullOrEmpty(txtExBrickTmpPath.Text))
                    {
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BRICK_SELECTPSTFILE_RESTORE"));
                        return;
                    }
                    string sclusterExch = string.Empty;
                    // A profile value of "1" marks a cluster setup. Any other value, including an
                    // empty one, means no cluster.
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ClusterEXCH", ref sclusterExch);
                    g_bClusterExch = sclusterExch == "1" ? true : false;

                    if (g_bClusterExch || (ExchVersion == 2013 || ExchVersion == 2010))
                    {
                        g_sExchBrickTmpPath = txtExBrickTmpPath.Text;
                    }
                }
                else
                {
                    // A backup needs a temporary path on a drive that is ready. The message names
                    // the first three characters of the path, for example "D:\".
                    if (string.IsNullOrEmpty(txtExBrickTmpPath.Text))
                    {
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BRICK_SELECTTEMPLOC_BKP"));
                        return;
                    }
                    else
                    {
                        if (!IDComponent.Utility.Util.IsDriveReady(txtExBrickTmpPath.Text))
                        {
                            UserControls.MessageBoxForm.Show(string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), txtExBrickTmpPath.Text.ToString().Substring(0, 3).ToString()), ELMERAIDRIVE);
                            return;
                        }
                    }
                }

                // The domain comes from the directory's default naming context. For example,
                // "DC=corp,DC=example,DC=com" is split on commas, and dropping the first three
                // characters of each part gives "corp.example.com".
                DirectoryEntry rootDse = new DirectoryEntry("LDAP://RootDSE");
                string sDomainName = (string)rootDse.Properties["defaultNamingContext"][0];
                string sDomain = string.Empty;
                if (!string.IsNullOrEmpty(sDomainName))
                {
                    string[] sdomn = sDomainName.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    sDomain = string.Join(".", sdomn.Cast<string>().Select(str => str.Substring(3)).ToArray());
                }
                string sServerName = System.Net.Dns.GetHostName();
                Brick_Value objBrickValue = new Brick_Value();

                if (IsBackupOp)
                {
                    // The backup set name follows the radio choice. For local backups the
                    // "[Local]" suffix is added.
                    if (rbOnlineBackup.Checked)
                    {
                        objBrickValue.sBackupSetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET;
                    }
                    else if (rbLocalBackup.Checked)
                    {
                        // When local encryption is chosen, the user must confirm it. Answering No
                        // stops before any file is written; otherwise the encryption index ("0" or
                        // "1") is stored in the profile.
                        if (cmbLocalEncrypt.SelectedIndex == 1 && UserControls.MessageBoxForm.Show("Would you like to encrypt the local backup data?", UserControls.MessageBoxFormButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                        objBrickValue.sBackupSetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET + "[Local]";
                        objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ExchBrickLocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                    }
                }
                else
                {
                    // Restore records use the NOW set names with the same "[Local]" rule.
                    if (rbOnlineBackup.Checked)
                    {
                        objBrickValue.sBackupSetName = IDComponent.Utility.Constants.EXCH_BRICK_NOW_BKPSET;
                    }
                    else if (rbLocalBackup.Checked)
                    {
                        objBrickValue.sBackupSetName = IDComponent.Utility.Constants.EXCH_BRICK_NOW_BKPSET + "[Local]";
                    }
                }
                // By default the local machine name is recorded. With more than one top-level
                // node, it is replaced per node by that node's text below.
                objBrickValue.sServerName = System.Environment.MachineName;
                objBrickValue.sDomainName = sDomain;

                objBrickValue.sFromDate = dtpFromDate.Value.ToString("MM/dd/yyyy HH:MM:ss");
                objBrickValue.sToDate = dtpToDate.Value.ToString("MM/dd/yyyy HH:MM:ss");
                objBrickValue.sSubject = txtMessageSub.Text.Trim();
                objBrickValue.sAttachment = txtAttachName.Text.Trim();
                objBrickValue.sSearchingOption = cmbSearchCriteria.SelectedIndex.ToString();
                // The check boxes become "1" or "0" flags in the record.
                objBrickValue.sMessageWise = chkMsgDetails.Checked ? "1" : "0";
                objBrickValue.sDatawise = chkDatewise.Checked ? "1" : "0";
                objBrickValue.sSelectAll = chkBackupAllMsg.Checked ? "1" : "0";

                string SelFldValue = string.Empty;
                // For example, Inbox and Drafts checked give "Inbox;Drafts;", and no checked
                // folder gives ";".
                string[] sfolders = lvwFolders.CheckedItems.Cast<ListViewItem>().Select(lstItem => lstItem.Text).ToArray();
                SelFldValue = string.Format("{0};", string.Join(";", sfolders));

                objBrickValue.sFoldersname = SelFldValue;

                string sUsersname = string.Empty;
                // Each top-level node is one server, and each pass builds and writes one record
                // for it.
                for (int i = 0; i < tvExchBrick.Nodes.Count; i++)
                {
                    if (IsBackupOp)
                    {
                        sUsersname = string.Empty;
                        // Checked nodes under this server become entries. If none are checked, the
                        // user is told and the handler returns, keeping any files already written
                        // for earlier servers.
                        string[] splStr = (GetCheckedNodes(tvExchBrick.Nodes[i].Nodes)).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        if (splStr.Length == 0)
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("EXCHBRICK_SEL_MAILBOX_BKP"));
                            return;
                        }
                        else
                        {
                            for (int j = 0; j < splStr.Length; j++)
                            {
                                // A mailbox entry such as "US_DB1\alice" gets ";" appended. A
                                // database-level entry without a backslash, such as "MB_DB1", gets
                                // "\;", giving "MB_DB1\;". The index test is above 0 because the
                                // key prefix always comes first.
                                if (splStr[j].IndexOfAny(new char[] { '\\' }) > 0)
                                {
                                    sUsersname = sUsersname + splStr[j] + ";";
                                }
                                else
                                {
                                    sUsersname = sUsersname + splStr[j] + "\\;";
                                }
                            }
                        }
                    }
                    else
                    {
                        // A restore takes only the selected node. For example, "SRV1\DB1\alice"
                        // gives "US_DB1\alice;", and strRestoreMailBox becomes "alice".
                        TreeNode selectNode = tvExchBrick.SelectedNode;
                        sUsersname = "US_" + selectNode.FullPath.Substring(selectNode.FullPath.IndexOf('\\') + 1) + ";";
                        strRestoreMailBox = tvExchBrick.SelectedNode.Text;
                    }
                    if (tvExchBrick.Nodes.Count > 1)
                    {
                        objBrickValue.sServerName = tvExchBrick.Nodes[i].Text;
                    }

                    objBrickValue.sUsersname = sUsersname;
                    // Version 2013 is written into the record as 2010.
                    if (ExchVersion == 2013)
                        objBrickValue.lexchversion = 2010;
                    else
                        objBrickValue.lexchversion = (int)ExchVersion;

                    string strValue = "";


                    // The field order is: set name, server, domain, select-all, date-wise,
                    // message-wise, search option, from date, to date, subject, attachment, users
                    // (index 11, read by SetStoredValues), folders and version. Cluster setups and
                    // versions 2010/2013 add a fifteenth field: the temporary path plus "\",
                    // IBIDEXCHBRICKBKSET and a closing "\".
                    if (!g_bClusterExch)
                    {
                        if (ExchVersion == 2010 || ExchVersion == 2013)
                        {
                            strValue = objBrickValue.sBackupSetName + "\b\b" + objBrickValue.sServerName + "\b\b" + objBrickValue.sDomainName + "\b\b" + objBrickValue.sSelectAll + "\b\b" + objBrickValue.sDatawise + "\b\b" + objBrickValue.sMessageWise + "\b\b" + objBrickValue.sSearchingOption + "\b\b" + objBrickValue.sFromDate + "\b\b" + objBrickValue.sToDate + "\b\b" + objBrickValue.sSubject
                                + "\b\b" + objBrickValue.sAttachment + "\b\b" + objBrickValue.sUsersname + "\b\b" + objBrickValue.sFoldersname + "\b\b" + objBrickValue.lexchversion + "\b\b" + txtExBrickTmpPath.Text + "\\" +
                                IBIDEXCHBRICKBKSET + "\\"; ;
                        }
                        else
                        {
                            strValue = objBrickValue.sBackupSetName + "\b\b" + objBrickValue.sServerName + "\b\b" + objBrickValue.sDomainName + "\b\b" + objBrickValue.sSelectAll + "\b\b" + objBrickValue.sDatawise + "\b\b" + objBrickValue.sMessageWise + "\b\b" + objBrickValue.sSearchingOption + "\b\b" + objBrickValue.sFromDate + "\b\b" + objBrickValue.sToDate + "\b\b" + objBrickValue.sSubject
                                + "\b\b" + objBrickValue.sAttachment + "\b\b" + objBrickValue.sUsersname + "\b\b" + objBrickValue.sFoldersname + "\b\b" + objBrickValue.lexchversion;
                        }
                    }
                    else
                    {
                        strValue = objBrickValue.sBackupSetName + "\b\b" + objBrickValue.sServerName + "\b\b" + objBrickValue.sDomainName + "\b\b" + objBrickValue.sSelectAll + "\b\b" + objBrickValue.sDatawise + "\b\b" + objBrickValue.sMessageWise + "\b\b" + objBrickValue.sSearchingOption + "\b\b" + objBrickValue.sFromDate + "\b\b" + objBrickValue.sToDate + "\b\b" + objBrickValue.sSubject
                            + "\b\b" + objBrickValue.sAttachment + "\b\b" + objBrickValue.sUsersname + "\b\b" + objBrickValue.sFoldersname + "\b\b" + objBrickValue.lexchversion + "\b\b" + txtExBrickTmpPath.Text + "\\" +
                            IBIDEXCHBRICKBKSET + "\\";
                    }

                    if (IsBackupOp)
                    {


                        // For a cluster, the chosen server is appended as "##" plus its name. For
                        // example, MBX02 gives the set name EXCH_BRICK_BKPSET + "##MBX02", with
                        // "[Local]" added after it for local backups.
                        string clusterExch = string.Empty;
                        if (g_bClusterExch)
                        {
                            if (string.IsNullOrEmpty(cmbClusterExchange.Text.Trim()))
                            {
                                clusterExch = string.Empty;
                            }
                            else
                            {
                                clusterExch = "##" + cmbClusterExchange.Text;
                            }
                        }
                        else
                        {
                            clusterExch = "";
                        }

                        string clusterExchtmp = string.Empty;
                        if (rbOnlineBackup.Checked)
                        {
                            clusterExchtmp = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET + clusterExch;
                        }
                        else if (rbLocalBackup.Checked)
                        {
                            clusterExchtmp = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET + clusterExch + "[Local]";
                        }

                        // Only the first server's record is written to the set file. With a
                        // cluster server chosen, the file name gets "_MBX02" before ".txt", which
                        // is the name SetStoredValues tries first.
                        if (i == 0)
                        {
                            if (g_bClusterExch && !string.IsNullOrEmpty(cmbClusterExchange.Text.Trim()))
                            {
                                objUtil.WriteFile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKBKSET.Replace(".txt", "_" + cmbClusterExchange.Text + ".txt"), strValue, Encoding.Default);
                            }
                            else
                            {
                                objUtil.WriteFile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKBKSET, strValue, Encoding.Default);
                            }
                        }


                        // The path is remembered under the online or local key; Launch reads the
                        // online key back later.
                        if (rbOnlineBackup.Checked)
                        {
                            objUtil.WriteUserProfile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKINI, ELMERAIDRIVE, "EXCHBRICK_ONLINE", txtExBrickTmpPath.Text.Trim());
                        }
                        else if (rbLocalBackup.Checked)
                        {
                            objUtil.WriteUserProfile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKINI, ELMERAIDRIVE, "EXCHBRICK_LOCAL", txtExBrickTmpPath.Text.Trim());
                        }

                        // The backup set XML is registered first, then a bkpdata file named after
                        // the set stores the temporary path in UTF-16. The scheduler event is
                        // raised only after the last server, and only if both writes report
                        // success.
                        if (objUtil.WriteBackupSetXML(clusterExchtmp, ApplicationDetails.UserName, IDComponent.Utility.BackupSetType.ExchangeServer))
                        {
                            string bkpsetFilename = objUtil.GetBackupsetFilename(clusterExchtmp, ApplicationDetails.UserName, false);
                            if (objUtil.WriteFile(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), bkpsetFilename + "_bkpdata.txt", txtExBrickTmpPath.Text.Trim(), Encoding.Unicode))
                            {
                                if (LaunchSchedulerScreen != null && i == (tvExchBrick.Nodes.Count - 1))
                                {
                                    LaunchSchedulerScreen(new ScheduleEventArgs()
                                    {
                                        BackupSet = clusterExchtmp
                                    });
                                }
                            }
                        }
                    }
                    else
                    {
                        string strRestoreOption = string.Empty;
                        string bkpsetFilename = string.Empty;

                        // Restore options follow as three more "\b\b" fields for copy, merge and
                        // replace. Choosing copy, for example, appends "\b\b1\b\b0\b\b0".
                        strRestoreOption = string.Format("{0}{1}{2}", '\b', '\b', (rbCopyData.Checked ? "1" : "0"));
                        strRestoreOption = string.Format("{0}{1}{2}{3}", strRestoreOption, '\b', '\b', (rbMergeData.Checked ? "1" : "0"));
                        strRestoreOption = string.Format("{0}{1}{2}{3}", strRestoreOption, '\b', '\b', (rbReplaceData.Checked ? "1" : "0"));

                        strValue = string.Format("{0}{1}", strValue, strRestoreOption);


                        // The full restore record goes to the restore set file, and EXCHRESTORE in
                        // the profile gets the PST path.
                        objUtil.WriteFile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKRSTSET, strValue, Encoding.Default);
                        objUtil.WriteUserProfile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKINI, ELMERAIDRIVE, "EXCHRESTORE", txtExBrickTmpPath.Text.Trim());
                        // The PST file name must be the mailbox name plus ".pst". For example,
                        // "\\host\share\alice.pst" gives "alice.pst". The node path
                        // "SRV1\DB1\alice" has no '/', so LastIndexOf gives -1 and the whole path
                        // is kept, then the part after the last backslash gives "alice", which
                        // matches.
                        int lastindx = txtExBrickTmpPath.Text.LastIndexOf('\\');
                        string filename = txtExBrickTmpPath.Text.Substring(lastindx + 1);
                        string selectedmbxpath = tvExchBrick.SelectedNode.FullPath;
                        string selectedmbx = selectedmbxpath.Substring(selectedmbxpath.LastIndexOf('/') + 1);

                        int lastindx1 = selectedmbx.LastIndexOf('\\');
                        string mbxname = selectedmbx.Substring(lastindx1 + 1);
                        if (!filename.Equals(mbxname + ".pst"))
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BRICK_PSTMAILBOXSAME"));
                            return;
                        }

                        // ExePath is passed as the application path, so the status file and
                        // session paths are built under the program folder.
                        DoBricklevelRestore(ApplicationDetails.ExePath, txtExBrickTmpPath.Text, ApplicationDetails.UserName, bkpsetFilename);
                    }

                }
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in btnNext_Click. Reason:" + Ex.ToString());
            }
        }

        /// <summary>
        /// The folder panel is only hidden. The list's check marks remain and are read by the Next
        /// and Save handlers.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                pnlFolders.Hide();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The folder panel is placed at the lower-right of panel1, with margins of 5 and 10
        /// pixels. With panel1 at (399,30) and size 265x366, a 250x175 panel goes to (409,211).
        /// </summary>
        private void btnSelDirBackup_Click(object sender, EventArgs e)
        {
            try
            {
                pnlFolders.Location = new System.Drawing.Point(panel1.Right - pnlFolders.Width - 5, panel1.Bottom - pnlFolders.Height - 10);
                pnlFolders.BringToFront();
                pnlFolders.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This handler is wired to Click, so it runs on user clicks and not on changes made from
        /// code. Checking clears and disables every filter. Unchecking enables only the two filter
        /// check boxes; the date pickers and text fields wait for their own boxes.
        /// </summary>
        private void chkBackupAllMsg_Click(object sender, EventArgs e)
        {
            try
            {
                if (chkBackupAllMsg.Checked)
                {
                    chkDatewise.Checked = false;
                    chkDatewise.Enabled = false;
                    chkMsgDetails.Checked = false;
                    chkMsgDetails.Enabled = false;
                    dtpToDate.Enabled = false;
                    dtpFromDate.Enabled = false;
                    txtAttachName.Enabled = false;
                    txtMessageSub.Enabled = false;
                    cmbSearchCriteria.Enabled = false;
                }
                else
                {
                    chkDatewise.Enabled = true;
                    chkMsgDetails.Enabled = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The date pickers follow the date-wise box. Their values go into the record whether or
        /// not they are enabled.
        /// </summary>
        private void chkDatewise_Click(object sender, EventArgs e)
        {
            try
            {
                if (chkDatewise.Checked)
                {
                    dtpFromDate.Enabled = true;
                    dtpToDate.Enabled = true;
                }
                else
                {
                    dtpFromDate.Enabled = false;
                    dtpToDate.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The subject, attachment and match-mode fields follow the message-details box.
        /// </summary>
        private void chkMsgDetails_Click(object sender, EventArgs e)
        {
            try
            {
                if (chkMsgDetails.Checked)
                {
                    txtAttachName.Enabled = true;
                    txtMessageSub.Enabled = true;
                    cmbSearchCriteria.Enabled = true;
                }
                else
                {
                    txtAttachName.Enabled = false;
                    txtMessageSub.Enabled = false;
                    cmbSearchCriteria.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Every folder item is set to the box's new state.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkSelectAll.Checked)
                {
                    for (int i = 0; i < lvwFolders.Items.Count; i++)
                    {
                        lvwFolders.Items[i].Checked = true;
                    }
                }
                else
                {
                    for (int i = 0; i < lvwFolders.Items.Count; i++)
                    {
                        lvwFolders.Items[i].Checked = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The host calls this to clear the tree and path between uses. The restore flag is also
        /// reset.
        /// </summary>
        public void Reset()
        {
            tvExchBrick.Nodes.Clear();
            txtExBrickTmpPath.Text = string.Empty;
            IsRestoreInProgress = false;
        }

        /// <summary>
        /// The method looks for the CDO library in the ExchangeMapi folder under the 32-bit program
        /// files path. The 2007 branch of Launch stops with a download prompt when it is missing.
        /// </summary>
        private bool ExchangeMapicdocheck()
        {
            try
            {
                if (System.IO.File.Exists(Environment.GetEnvironmentVariable("PROGRAMFILES(X86)") + "\\ExchangeMapi\\CDO.DLL"))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// This runs on a thread started by Launch. Invoke blocks until the UI thread has filled
        /// the tree, which needs Launch's DoEvents loop to be pumping messages. An empty result
        /// clears isEISRunning for Launch to report.
        /// </summary>
        private void GetExchBrick2003Data()
        {
            string sServername = "";
            Hashtable exchangeDataTable = new Hashtable();
            objExchangeServer.FillExchangeview(ref sServername, ref exchangeDataTable);
            if (exchangeDataTable.Count > 0)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvokerDelegate(() => FillExchangeTreeView(sServername, exchangeDataTable)));
                    return;
                }
                else
                {
                    FillExchangeTreeView(sServername, exchangeDataTable);
                }
            }
            else
            {
                isEISRunning = false;
                return;
            }
        }

        /// <summary>
        /// The 2007 loader follows the same pattern as the 2003 one, through the 2007 data class
        /// and the same tree builder.
        /// </summary>
        private void GetExchBrick2007Data()
        {
            string sServername = "";
            Hashtable exchangeDataTable = new Hashtable();
            ExchangeServer2007 objData2007 = new ExchangeServer2007();
            objData2007.FillExchangeTreefor2007(ref sServername, ref exchangeDataTable);
            if (exchangeDataTable.Count > 0)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvokerDelegate(() => FillExchangeTreeView(sServername, exchangeDataTable)));
                    return;
                }
                else
                {
                    FillExchangeTreeView(sServername, exchangeDataTable);
                }
            }
            else
            {
                isEISRunning = false;
                return;
            }
        }

        /// <summary>
        /// This runs on a thread started by Launch. It fills the mailbox cache, shows the server
        /// picker when more than one server is found, and builds the tree for the first server.
        /// </summary>
        private void GetExchBrick2010Data()
        {
            try
            {
                List<string> sArrServername = new List<string>();
                string sServerName = string.Empty;
                m_MailboxesVSS.Clear();
                ExchangeServer2010 objData2010 = new ExchangeServer2010();
                objData2010.FillMailboxfortree(ref sArrServername, ref m_MailboxesVSS);
                // The panel and combo are touched through Invoke when called off the UI thread, as
                // they are from Launch.
                if (cmbClusterExchange.InvokeRequired)
                {
                    cmbClusterExchange.Invoke((MethodInvoker)delegate
                    {
                        if (sArrServername.Count > 1)
                        {
                            pnlClusterExch.Show();
                        }
                        else
                        {
                            pnlClusterExch.Hide();
                        }
                        cmbClusterExchange.Items.Clear();
                    });
                }
                else
                {
                    if (sArrServername.Count > 1)
                    {
                        pnlClusterExch.Show();
                    }
                    else
                    {
                        pnlClusterExch.Hide();
                    }
                    cmbClusterExchange.Items.Clear();
                }
                // For example, the servers ["MBX01","MBX02"] show the panel, store ClusterEXCH =
                // "1" and fill the combo. Each add sets Text to Items[0], so "MBX01" stays
                // selected.
                if (sArrServername.Count > 1)
                {
                    g_bClusterExch = true;
                    util.WriteUserProfile(ApplicationDetails.AppDataPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ClusterEXCH", "1");
                    foreach (string sStrSrvName in sArrServername)
                    {
                        if (cmbClusterExchange.InvokeRequired)
                        {
                            cmbClusterExchange.Invoke((MethodInvoker)delegate
                            {
                                cmbClusterExchange.Items.Add(sStrSrvName);
                                cmbClusterExchange.Text = cmbClusterExchange.Items[0].ToString();
                            });
                        }
                        else
                        {
                            cmbClusterExchange.Items.Add(sStrSrvName);
                            cmbClusterExchange.Text = cmbClusterExchange.Items[0].ToString();
                        }
                    }
                }

                // The tree is built for the first server, which matches the combo's initial text.
                if (sArrServername.Count > 0)
                {
                    sServerName = sArrServername[0];
                }

                if (m_MailboxesVSS.Count > 0)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvokerDelegate(() => FillExchBrickTreeView(sServerName, m_MailboxesVSS)));
                        return;
                    }
                    else
                    {
                        FillExchBrickTreeView(sServerName, m_MailboxesVSS);
                    }
                }
                else
                {
                    // No mailboxes means isExchInstalled is false, and Launch then shows the
                    // not-installed message.
                    isExchInstalled = false;
                    return;
                }
            }
            catch (System.Exception Ex)
            {
                UserControls.MessageBoxForm.Show("Error in GetExchBrick2010Data: " + Ex.Message.ToString());
            }
        }


        /// <summary>
        /// The method returns true once the control is ready for the chosen mode. It returns false,
        /// after showing a message, when no supported server or its data is found, and also on any
        /// exception. The finally block always resets the parent's cursor, which requires the
        /// control to have a parent.
        /// </summary>
        public bool Launch(bool IsBackup, bool IsFromLocalBackup)
        {
            string sBkpSetName = string.Empty;
            try
            {
                btnSaveBkpset.Visible = false;
                btnDeleteBkpset.Visible = false;

                IsBackupOp = IsBackup;
                objExchangeServer = new ExchangeServer();
                // Version 0 from detection means no server was found, so nothing more is set up.
                objExchangeServer.GetExchangeVersionInfo();
                ExchVersion = objExchangeServer.sExchangeVersion;
                util = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                pnlTreeView.Top = lblTitle.Bottom + 2;
                pnlClusterExch.Location = new Point(lblTitle.Left - 27, lblTitle.Top - pnlClusterExch.Height);
                if (ExchVersion == 0)
                {
                    UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EXCH_NOTINSTALLED"));
                    return false;
                }
                else
                {
                    // The version is stored in the shared profile, where DoBricklevelRestore and
                    // the restore worker read it back.
                    util.WriteUserProfile(ApplicationDetails.AppDataPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ExchVersion", Convert.ToString(ExchVersion));
                }
                if (IsBackup)
                {
                    string accType = string.Empty;
                    // Online/local options are hidden for the "IBWIN" account type or a
                    // "privatecloud" data center, and the schedule button moves up to fill the
                    // gap.
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref accType);
                    string sDataCenter = string.Empty;
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref sDataCenter);
                    if (accType == "IBWIN" || sDataCenter.ToLowerInvariant() == "privatecloud")
                    {
                        pnlBackupOptions.Hide();
                        BTNNEXTBRICK.Top = pnlBackupOptions.Top + 15;
                    }
                    else
                    {
                        pnlBackupOptions.Show();
                        BTNNEXTBRICK.Top = pnlBackupOptions.Bottom + 25;
                    }
                    tvExchBrick.CheckBoxes = true;
                    lblTitle.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("EXCHBRICK_SEL_MAILBOX_BKP");
                    btnBackupNow.Show();
                    BTNNEXTBRICK.Show();
                    btnRestore.Hide();
                    pnlImportProc.Hide();
                    // The backup layout widens the tree to the full panel and lines up the online
                    // help icon, the local radio, the encryption combo and the local help icon
                    // from left to right.
                    pnlTreeView.Width = pnlExchangeBrick.Width - 30;
                    pnlTreeView.Height = pnlBackupOptions.Top - 65;
                    pictOnlineBkpHelp.Left = rbOnlineBackup.Right + 4;
                    rbLocalBackup.Left = pictOnlineBkpHelp.Right + 120;
                    cmbLocalEncrypt.Left = rbLocalBackup.Right + 4;
                    pictLocalBkpHelp.Left = cmbLocalEncrypt.Right + 4;
                    // Encryption is selected by default. When this changes the index, the combo's
                    // handler runs, clearing the path and enabling Browse.
                    cmbLocalEncrypt.SelectedIndex = 1;
                    BTNNEXTBRICK.Left = pnlBackupOptions.Right - BTNNEXTBRICK.Width;
                    btnSaveBkpset.Left = pnlBackupOptions.Left;
                    btnDeleteBkpset.Left = btnSaveBkpset.Right + 5;
                    btnSaveBkpset.Top = btnDeleteBkpset.Top = BTNNEXTBRICK.Top;
                    // For local mode, a configured portable drive sets the path to its root, for
                    // example "E:\", and disables Browse.
                    if (IsFromLocalBackup)
                    {
                        rbLocalBackup.Checked = true;
                        string sPortableDrivePath = string.Empty;
                        util.ReadUserProfile(ApplicationDetails.AppDataPath + "\\" + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref sPortableDrivePath);
                        if (sPortableDrivePath.Length > 0)
                        {
                            sPortableDrivePath = sPortableDrivePath[0].ToString();
                            txtExBrickTmpPath.Text = sPortableDrivePath + ":\\";
                            btnBrowse.Enabled = false;
                        }
                    }
                    else
                    {
                        rbOnlineBackup.Checked = true;
                    }
                    IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                    string strBKPdetails = string.Empty;
                    // The remembered online path, or AppDataPath when none is stored, then
                    // replaces the path box. The online path is also kept for
                    // rbOnlineBackup_CheckedChanged.
                    objUtil.ReadUserProfile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKINI, ELMERAIDRIVE, "EXCHBRICK_ONLINE", ref strBKPdetails);
                    if (string.IsNullOrEmpty(strBKPdetails))
                    {
                        txtExBrickTmpPath.Text = ApplicationDetails.AppDataPath;
                    }
                    else
                    {
                        txtExBrickTmpPath.Text = strBKPdetails;
                        strTempBackupLocation = strBKPdetails;
                    }
                    List<string> BackupSetList = new List<string>();
                    int intBkpset = Convert.ToInt32(IDComponent.Utility.BackupSetType.ExchangeServer);
                    // Save and Delete appear only when a backup set with the current name already
                    // exists for this user.
                    objUtil.ReadXMLBackupset(ApplicationDetails.UserName, ref BackupSetList, intBkpset);
                    if (rbLocalBackup.Checked)
                    {
                        sBkpSetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET + "[Local]";
                    }
                    else if (rbOnlineBackup.Checked)
                    {
                        sBkpSetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET;
                    }
                    if (BackupSetList.Count > 0 && BackupSetList.Contains(sBkpSetName))
                    {
                        btnSaveBkpset.Visible = true;
                        btnDeleteBkpset.Visible = true;
                    }
                }
                else
                {
                    // The restore layout has no checkboxes, which allows a single mailbox choice,
                    // and puts the import options beside the tree.
                    pnlBackupOptions.Hide();
                    tvExchBrick.CheckBoxes = false;
                    lblTempPath.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_BRICK_SELECTPSTFILE_RESTORE");
                    lblTitle.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("EXCHBRICK_SEL_MAILBOX_RST");
                    txtExBrickTmpPath.Text = string.Empty;
                    btnBackupNow.Hide();
                    BTNNEXTBRICK.Hide();
                    btnRestore.Show();
                    pnlTreeView.Width = pnlExchangeBrick.Width - pnlImportProc.Width - 35;
                    pnlTreeView.Height = pnlImportProc.Height;
                    pnlImportProc.Top = pnlTreeView.Top;
                    pnlImportProc.Left = pnlTreeView.Right + 5;
                    pnlImportProc.Show();
                    btnBrowse.Enabled = true;
                    IsRestoreInProgress = false;
                    // The import option labels are stacked below their radio buttons, so wrapped
                    // text does not overlap.
                    lblCopyData.Top = rbCopyData.Bottom + 10;
                    rbMergeData.Top = lblCopyData.Bottom + 22;
                    lblMergeData.Top = rbMergeData.Bottom + 10;
                    rbReplaceData.Top = lblMergeData.Bottom + 37;
                    lblReplaceData.Top = rbReplaceData.Bottom + 10;
                }
                // Both handlers are called directly with a null sender. The online handler reads
                // the radio itself and applies. The local handler needs a RadioButton sender, so
                // this call has no effect.
                rbOnlineBackup_CheckedChanged(null,null);
                rbLocalOrBothBackup_CheckedChanged(null,null);

                this.Parent.Cursor = Cursors.WaitCursor;
                System.Collections.Hashtable exchangeTable = new System.Collections.Hashtable();
                // Each version has its own availability check and loader, and each loader runs on
                // its own thread.
                if (ExchVersion == 2003)
                {
                    if (objExchangeServer.IsExchange() != 0)
                    {
                        isEISRunning = true;
                        // The UI thread keeps processing messages every 100 ms while the loader
                        // runs. The loader's Invoke calls can only complete because of this; a
                        // plain blocking wait here would never return.
                        System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ThreadStart(GetExchBrick2003Data));
                        th.Start();
                        while (th.IsAlive)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            System.Threading.Thread.Sleep(100);
                        }

                        // The loader cleared the flag because the server returned no data.
                        if (!isEISRunning)
                        {
                            this.Cursor = Cursors.Default;
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BRICK_EIS_NOTRUNNING"));
                            return false;
                        }
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EXCH_NOTINSTALLED"));
                        return false;
                    }

                }
                else if (ExchVersion == 2007)
                {
                    ExchangeServer2007 objTree2007 = new ExchangeServer2007();
                    if (objTree2007.IsExchange() != 0)
                    {
                        // Without the CDO library the 2007 path cannot load. The user gets a
                        // message with a download link and Launch returns false.
                        if (!ExchangeMapicdocheck())
                        {
                            this.Cursor = Cursors.Default;
                            UserControls.MessageBoxWithLink.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_BRICK_INSTALL_EXCHMPI"), UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_BRICK_EXCHMPILINK"), "http://www.microsoft.com/en-in/download/details.aspx?id=1004");
                            return false;
                        }
                        isEISRunning = true;
                        System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ThreadStart(GetExchBrick2007Data));
                        th.Start();
                        while (th.IsAlive)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            System.Threading.Thread.Sleep(100);
                        }

                        if (!isEISRunning)
                        {
                            this.Cursor = Cursors.Default;
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BRICK_EIS_NOTRUNNING"));
                            return false;
                        }
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EXCH_NOTINSTALLED"));
                        return false;
                    }
                }
                else if (ExchVersion == 2010 || ExchVersion == 2013)
                {
                    // Versions 2010 and 2013 use copy mode only, so the import options are hidden
                    // and the tree takes the full width.
                    rbCopyData.Checked = true;
                    pnlImportProc.Hide();
                    pnlTreeView.Width = pnlExchangeBrick.Width - 30;
                    isExchInstalled = true;
                    System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ThreadStart(GetExchBrick2010Data));
                    th.Start();
                    while (th.IsAlive)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(100);
                    }
                    if (!isExchInstalled)
                    {
                        this.Cursor = Cursors.Default;
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_EXCH_NOTINSTALLED"));
                        return false;
                    }
                }

                // In backup mode, the check marks from the last saved record are restored once the
                // tree exists.
                if (IsBackup)
                {
                    SetStoredValues();
                }
                else
                {
                    lblTempPath.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_BRICK_SELECTPSTFILE_RESTORE");
                    txtExBrickTmpPath.Text = string.Empty;
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                this.Parent.Cursor = Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// The root cannot stay checked: a mouse check shows a message, and the check is undone in
        /// every case. That undo raises this event again, which ends at the return below. For other
        /// nodes the new state is copied down to every descendant, and the parent is then checked
        /// only if all its children are checked.
        /// </summary>
        private void tvExchBrick_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if ((e.Node.Name != null) && string.Compare(e.Node.Name.ToString(), "ROOT", true) == 0)
                {
                    if (e.Node.Checked)
                    {
                        if (e.Action == System.Windows.Forms.TreeViewAction.ByMouse)
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_INVALIDFOLDER_BKP"));
                        }
                        e.Node.Checked = false;
                    }
                    return;
                }
                if (!bCall)
                    return;
                CheckChildren_ParentSelected(e.Node, e.Node.Checked);
                bCall = false;
                if (e.Node.Parent != null)
                {
                    if (IsAllChildChecked(e.Node.Parent))
                        e.Node.Parent.Checked = true;
                    else
                        e.Node.Parent.Checked = false;
                }
                bCall = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Nodes three levels deep are loaded on first expand. If the only child is the blank
        /// placeholder, it is removed and the names come from the server. Later expands find no
        /// placeholder, so the list stays empty and nothing is added.
        /// </summary>
        private void tvExchBrick_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.FullPath.Split(new char[] { '\\' }).Length.Equals(3))
                {
                    string[] path = e.Node.FullPath.Split(new char[] { '\\' });
                    BrickLevel objBrick = new BrickLevel();
                    List<string> MailboxList = new List<string>();
                    if (e.Node.Nodes.Count.Equals(1) && e.Node.Nodes[0].Text.Equals(string.Empty))
                    {
                        e.Node.Nodes[0].Remove();
                        Cursor.Current = Cursors.WaitCursor;
                        // The three path parts go to the lookup in order. For example,
                        // "SRV1\SG1\bob" gives DB_Mailboxes("SRV1","SG1","bob").
                        objBrick.DB_Mailboxes(path[0], path[1], path[2], ref MailboxList);
                    }

                    foreach (string mailBox in MailboxList)
                    {
                        if (e.Node.Checked)
                        {
                            // Backslashes are removed from the returned names, and each new child
                            // takes its parent's check state.
                            e.Node.Nodes.Add("US_", mailBox.Replace("\\", "")).Checked = true;
                        }
                        else
                        {
                            e.Node.Nodes.Add("US_", mailBox.Replace("\\", "")).Checked = false;
                        }
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This holds one record's fields as strings, except the version. btnNext_Click and
        /// btnSaveBkpset_Click join them with "\b\b" in the field order above, and restore options
        /// are appended as a separate string.
        /// </summary>
        public struct Brick_Value
        {
            public string sBackupSetName;
            public string sServerName;
            public string sDomainName;
            public string sUsersname;
            public string sFoldersname;
            public string sSelectAll;
            public string sSearchingOption;
            public string sDatawise;
            public string sFromDate;
            public string sToDate;
            public string sMessageWise;
            public string sSubject;
            public string sAttachment;
            public int lexchversion;
            public string cpydata;
            public string merdata;
            public string rlcdata;
        }

        /// <summary>
        /// The field order follows the native tree-view item layout, because the struct is copied
        /// into unmanaged memory for TVM_SETITEM. HideCheckBox fills only the mask, item handle,
        /// state and state mask.
        /// </summary>
        public struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public String lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        /// <summary>
        /// These handlers are shared by the small buttons and cast the sender to Button to swap its
        /// click, hover and normal images.
        /// </summary>
        private void btnSmallMouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                (sender as Button).Image = Resources.ide_btn_small_clk;
            }
            catch (Exception)
            {
            }
        }

        private void btnSmallMouseHover(object sender, EventArgs e)
        {
            try
            {
                (sender as Button).Image = Resources.ide_btn_small_ovr;
            }
            catch (Exception)
            {
            }
        }

        private void btnSmallMouseLeave(object sender, EventArgs e)
        {
            try
            {
                (sender as Button).Image = Resources.ide_btn_small_nor;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The import options panel is aligned to the lower-right corner of panel1 and brought to
        /// the front.
        /// </summary>
        private void bntImportProc_Click(object sender, EventArgs e)
        {
            try
            {
                pnlImportProc.Location = new System.Drawing.Point(panel1.Right - pnlImportProc.Width, panel1.Bottom - pnlImportProc.Height);
                pnlImportProc.BringToFront();
                pnlImportProc.Show();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// These handlers swap the Backup Now images for the pressed, hover and normal states.
        /// </summary>
        private void btnBackupNow_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                btnBackupNow.Image = Resources.ide_btn_medium_clk;
            }
            catch (Exception)
            {
            }
        }

        private void btnBackupNow_MouseHover(object sender, EventArgs e)
        {
            try
            {
                btnBackupNow.Image = Resources.ide_btn_medium_ovr;
            }
            catch (Exception)
            {
            }
        }

        private void btnBackupNow_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                btnBackupNow.Image = Resources.ide_btn_medium_nor;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// btnNext_Click raises LaunchSchedulerScreen with the set name after the last server is
        /// saved. btnDeleteBkpset_Click raises RefreshSchedulerScreen after a set is removed.
        /// </summary>
        public event AdvancedBackup.LaunchScheduleHandler LaunchSchedulerScreen;
        public event AdvancedBackup.RefreshScheduleHandler RefreshSchedulerScreen;

        /// <summary>
        /// The handler saves the current choices as a backup set without scheduling. Unlike
        /// btnNext_Click, it gathers checked nodes from all servers at once, adds no temporary-path
        /// field, records the version as detected, and always writes the file name without a
        /// cluster suffix.
        /// </summary>
        private void btnSaveBkpset_Click(object sender, EventArgs e)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            try
            {
                DirectoryEntry rootDse = new DirectoryEntry("LDAP://RootDSE");
                string sDomainName = (string)rootDse.Properties["defaultNamingContext"][0];
                string sDomain = string.Empty;
                if (!string.IsNullOrEmpty(sDomainName))
                {
                    string[] sdomn = sDomainName.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    sDomain = string.Join(".", sdomn.Cast<string>().Select(str => str.Substring(3)).ToArray());
                }
                Brick_Value objBrickValue = new Brick_Value();
                if (rbOnlineBackup.Checked)
                {
                    objBrickValue.sBackupSetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET;
                }
                else if (rbLocalBackup.Checked)
                {
                    objBrickValue.sBackupSetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET + "[Local]";
                }
                objBrickValue.sServerName = System.Environment.MachineName;
                objBrickValue.sDomainName = sDomain;

                objBrickValue.sFromDate = dtpFromDate.Value.ToString("MM/dd/yyyy HH:MM:ss");
                objBrickValue.sToDate = dtpToDate.Value.ToString("MM/dd/yyyy HH:MM:ss");
                objBrickValue.sSubject = txtMessageSub.Text.Trim();
                objBrickValue.sAttachment = txtAttachName.Text.Trim();
                objBrickValue.sSearchingOption = cmbSearchCriteria.SelectedIndex.ToString();
                objBrickValue.sMessageWise = chkMsgDetails.Checked ? "1" : "0";
                objBrickValue.sDatawise = chkDatewise.Checked ? "1" : "0";
                objBrickValue.sSelectAll = chkBackupAllMsg.Checked ? "1" : "0";

                string SelFldValue = string.Empty;
                string[] sfolders = lvwFolders.CheckedItems.Cast<ListViewItem>().Select(lstItem => lstItem.Text).ToArray();
                SelFldValue = string.Format("{0};", string.Join(";", sfolders));
                objBrickValue.sFoldersname = SelFldValue;
                string sUsersname = "";
                if (IsBackupOp)
                {
                    // Passing the whole node collection still drops the server segment. The root
                    // is never checked, so walking starts one level down, as in the per-server
                    // path.
                    string[] splStr = (GetCheckedNodes(tvExchBrick.Nodes)).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < splStr.Length; j++)
                    {
                        if (splStr[j].IndexOfAny(new char[] { '\\' }) > 0)
                        {
                            sUsersname = sUsersname + splStr[j] + ";";
                        }
                        else
                        {
                            sUsersname = sUsersname + splStr[j] + "\\;";
                        }
                    }
                }
                objBrickValue.sUsersname = sUsersname;
                objBrickValue.lexchversion = (int)ExchVersion;

                string strValue = objBrickValue.sBackupSetName + "\b\b" + objBrickValue.sServerName + "\b\b" + objBrickValue.sDomainName + "\b\b" + objBrickValue.sSelectAll + "\b\b" + objBrickValue.sDatawise + "\b\b" + objBrickValue.sMessageWise + "\b\b" + objBrickValue.sSearchingOption + "\b\b" + objBrickValue.sFromDate + "\b\b" + objBrickValue.sToDate + "\b\b" + objBrickValue.sSubject
                           + "\b\b" + objBrickValue.sAttachment + "\b\b" + objBrickValue.sUsersname + "\b\b" + objBrickValue.sFoldersname + "\b\b" + objBrickValue.lexchversion;

                if (IsBackupOp)
                {
                    string bkpSetName = string.Empty;
                    if (rbOnlineBackup.Checked)
                    {
                        bkpSetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET;
                        objUtil.WriteUserProfile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKINI, ELMERAIDRIVE, "EXCHBRICK_ONLINE", txtExBrickTmpPath.Text.Trim());
                    }
                    else if (rbLocalBackup.Checked)
                    {
                        bkpSetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET + "[Local]";
                        objUtil.WriteUserProfile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKINI, ELMERAIDRIVE, "EXCHBRICK_LOCAL", txtExBrickTmpPath.Text.Trim());
                    }
                    string clusterExch = string.Empty;
                    if (g_bClusterExch)
                    {
                        clusterExch = cmbClusterExchange.Text;
                    }
                    objUtil.WriteFile(string.Format("{0}\\{1}\\{2}", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKBKSET, strValue, Encoding.Default);
                    // The set is registered first, then the temporary path is written to its
                    // bkpdata file. Success is reported only when both steps return true.
                    if (objUtil.WriteBackupSetXML(bkpSetName, ApplicationDetails.UserName, IDComponent.Utility.BackupSetType.ExchangeServer))
                    {
                        string bkpsetFilename = objUtil.GetBackupsetFilename(bkpSetName, ApplicationDetails.UserName, false);
                        if (objUtil.WriteFile(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), bkpsetFilename + "_bkpdata.txt", txtExBrickTmpPath.Text.Trim(), Encoding.Unicode))
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_SAVE_SUCCESS"));
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in btnSaveBkpset_Click. Reason:" + Ex.ToString());
            }

        }

        /// <summary>
        /// After the user confirms, the current set is removed. On success, Save and Delete are
        /// hidden, top-level check marks and the path are cleared, the scheduler view is refreshed,
        /// and the set's scheduled job is removed.
        /// </summary>
        private void btnDeleteBkpset_Click(object sender, EventArgs e)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            string bkpsetName = string.Empty;
            try
            {
                if (rbLocalBackup.Checked)
                {
                    bkpsetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET + "[Local]";
                }
                else if (rbOnlineBackup.Checked)
                {
                    bkpsetName = IDComponent.Utility.Constants.EXCH_BRICK_BKPSET;
                }
                if (UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE"), bkpsetName), string.Empty, UserControls.MessageBoxFormButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
                if (objUtil.RemoveBackupSet(bkpsetName, IDComponent.Utility.BackupSetType.ExchangeServer, ApplicationDetails.UserName))
                {
                    btnDeleteBkpset.Visible = false;
                    btnSaveBkpset.Visible = false;
                    foreach (TreeNode node in tvExchBrick.Nodes)
                    {
                        node.Checked = false;
                    }
                    txtExBrickTmpPath.Text = string.Empty;
                    if (RefreshSchedulerScreen != null)
                    {
                        RefreshSchedulerScreen();
                    }
                    objUtil.RemoveBackupJob(bkpsetName, IDComponent.Utility.BackupSetType.ExchangeServer, ApplicationDetails.UserName);
                }
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in btnDeleteBkpset_Click. Reason : " + Ex.ToString());
            }
        }

        /// <summary>
        /// The method re-checks the tree from the saved backup record. It reads the file for the
        /// selected cluster server first and falls back to the unsuffixed file when that one is
        /// missing or empty.
        /// </summary>
        private void SetStoredValues()
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            try
            {
                string bkpsetInfo = string.Empty;
                string clusterExch = string.Empty;
                if (g_bClusterExch)
                {
                    clusterExch = cmbClusterExchange.Text;
                }
                if (!string.IsNullOrEmpty(clusterExch.Trim()))
                {
                    objUtil.Read_File_ASCII(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKBKSET.Replace(".txt", "_" + clusterExch + ".txt"), ref bkpsetInfo);
                }
                if (string.IsNullOrEmpty(bkpsetInfo))
                {
                    objUtil.Read_File_ASCII(string.Format("{0}\\{1}\\{2}\\", ApplicationDetails.AppDataPath, IBCOMMON, ApplicationDetails.UserName), EXCHBRICKBKSET, ref bkpsetInfo);
                }
                string[] separator = new string[] { "\b\b" };
                // The split keeps empty fields, so every field stays at its written position. The
                // mailbox list is the field at index 11.
                string[] backupSelValue = bkpsetInfo.Split(separator, StringSplitOptions.None);
                // More than eleven parts are required before index 11 is read. A missing or short
                // file restores no check marks.
                if (backupSelValue != null && backupSelValue.Length > 11)
                {
                    if (!string.IsNullOrEmpty(backupSelValue[11]))
                    {
                        foreach (string stringvalue in backupSelValue[11].Trim().Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // Each entry loses its three-character key. For example,
                            // "US_DB1\alice" becomes "DB1\alice" and "MB_DB1\" becomes "DB1\", and
                            // the result is searched for under the first server's children.
                            CheckUncheckTree(tvExchBrick.Nodes[0].Nodes, stringvalue.Substring(3));
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in SetStoredValues. Reason : " + Ex.ToString());
            }
        }

        /// <summary>
        /// The method follows a backslash path one segment at a time. For example, "DB1\alice"
        /// finds DB1, expands it and then looks for "alice" below it. Expanding first lets
        /// on-demand children load before the search. A segment with no match does nothing, and an
        /// exception is rethrown, which ends SetStoredValues' loop over the remaining entries.
        /// </summary>
        private void CheckUncheckTree(TreeNodeCollection nodes, string text)
        {
            try
            {
                string[] treeData = text.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (TreeNode node in nodes)
                {
                    if (node.Text.Equals(treeData[0]))
                    {
                        if (treeData.Length > 1)
                        {
                            node.Expand();
                            CheckUncheckTree(node.Nodes, text.Substring(text.IndexOf('\\') + 1));
                            break;
                        }
                        else
                        {
                            node.Checked = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The event is raised with false when online backup is chosen and true when local or both
        /// is chosen.
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;
        /// <summary>
        /// Choosing online turns off the encryption choice and restores the remembered online path,
        /// or an empty path when none is stored.
        /// </summary>
        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbOnlineBackup.Checked)
                {
                    cmbLocalEncrypt.Enabled = false;
                    BackupTypeValue = BackupType.OnlineBackup;
                    lblTempPath.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_BRICK_ONLINE_BKP_PATH");
                    btnBrowse.Enabled = true;
                    txtExBrickTmpPath.Text = !string.IsNullOrEmpty(strTempBackupLocation) ? strTempBackupLocation : txtExBrickTmpPath.Text = string.Empty;
                    if (VersionInfoVisibleChanged != null)
                    {
                        VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The handler is shared by the Local and Both radios, and the sender's name tells them
        /// apart. The path then follows the encryption choice: index 0 uses a configured portable
        /// drive root and locks Browse, while encryption clears the path for the user to browse.
        /// </summary>
        private void rbLocalOrBothBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton rb = null;
                if (sender is RadioButton)
                {
                    rb = sender as RadioButton;
                }
                if (rb != null && rb.Checked)
                {
                    if (rb.Name == "rbLocalBackup")
                    {
                        BackupTypeValue = BackupType.LocalBackup;
                    }
                    else if (rb.Name == "rbBothBackup")
                    {
                        BackupTypeValue = BackupType.Both;
                    }
                    cmbLocalEncrypt.Enabled = true;
                    if (cmbLocalEncrypt.SelectedIndex == 0)
                    {
                        lblTempPath.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_BRICK_LOCAL_BKP_PATH");
                        string sPortableDrive = string.Empty;
                        util.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref sPortableDrive);
                        if (sPortableDrive.Length > 0)
                        {
                            sPortableDrive = sPortableDrive[0].ToString();
                            txtExBrickTmpPath.Text = sPortableDrive + ":\\";
                            btnBrowse.Enabled = false;
                        }
                    }
                    else
                    {
                        lblTempPath.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_BRICK_LOCAL_ENC_BKP_PATH");
                        txtExBrickTmpPath.Text = string.Empty;
                        btnBrowse.Enabled = true;
                    }
                    if (VersionInfoVisibleChanged != null)
                    {
                        VersionInfoVisibleChanged(this, new VersionInfoArgs(true));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The tooltip text is attached on the first click. The tooltip is set to show as a balloon
        /// even when the control is inactive.
        /// </summary>
        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictOnlineBkpHelp, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_ADV_ONLINE_BKP"));
            }
            catch
            {
            }
        }

        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictLocalBkpHelp, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_ADV_LOCAL_BKP"));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The panel is repainted on scroll, so panelsPaint redraws the outline at the new scroll
        /// position.
        /// </summary>
        private void pnlImportProc_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                pnlImportProc.Invalidate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Picking another server rebuilds the tree from the cached table without contacting the
        /// server. A name absent from the cache leaves only the root.
        /// </summary>
        private void cmbExchangeSrv_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sServerName = cmbClusterExchange.Text.Trim();
            if (m_MailboxesVSS.Count > 0)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvokerDelegate(() => FillExchBrickTreeView(sServerName, m_MailboxesVSS)));
                    return;
                }
                else
                {
                    FillExchBrickTreeView(sServerName, m_MailboxesVSS);
                }
            }
        }

        /// <summary>
        /// Index 0 uses the portable drive root when one is configured; if none is, the path box
        /// keeps its text. Any other index clears the path and enables Browse.
        /// </summary>
        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    lblTempPath.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_BRICK_LOCAL_BKP_PATH");
                    string sPortableDrive = string.Empty;
                    util.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref sPortableDrive);
                    if (sPortableDrive.Length > 0)
                    {
                        sPortableDrive = sPortableDrive[0].ToString();
                        txtExBrickTmpPath.Text = sPortableDrive + ":\\";
                        btnBrowse.Enabled = false;
                    }
                }
                else
                {
                    lblTempPath.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("LBL_BRICK_LOCAL_ENC_BKP_PATH");
                    txtExBrickTmpPath.Text = string.Empty;
                    btnBrowse.Enabled = true;
                }
            }
            catch
            {
            }
        }

    }
}
