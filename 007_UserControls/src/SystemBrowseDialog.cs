/*
 * Shows a "My Computer" tree of drives, folders, files and network shares that fills in one level
 * at a time, and returns the user's choice. FillTree builds the first level when the form is
 * shown. Every expandable node gets a placeholder child, so the tree draws an expander for it.
 * treeView1_BeforeExpand starts a thread for GetSubDirsAndFiles, which marshals itself back onto
 * the UI thread and replaces the placeholder with real children. The select and check handlers
 * remove the root prefix from node paths and store the results in folder, FileName and fileNames,
 * which callers read once the dialog closes with OK. The static UNC fields and lists are shared by
 * every instance, and the form handles its own dragging, edge resizing and separator painting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.IO;
using BriveDor.IBwin.CommonCode;
using UserControls.Utility;
using System.Xml;
using IDComponent.Utility;
using IDComponent.AppResource;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

namespace UserControls
{
    /// <summary>
    /// Derived forms pass isfilebrowse to the constructor to choose a mode. In file mode, OK is
    /// enabled for an existing file that has an extension. In folder mode, OK is enabled for any
    /// node below the root except "Network" and its direct children.
    /// </summary>
    public abstract class SystemBrowseDialog : Form
    {
        /// <summary>
        /// ReleaseCapture and SendMessage let SystemBrowseDialog_MouseDown hand a drag that starts
        /// on the client area to Windows as if it began on the caption.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Read by FillTree: when true, a "Network" node with a placeholder child is added under
        /// the root.
        /// </summary>
        public bool ShowNetworkComputers { get; set; }
        /// <summary>
        /// GetSubDirsAndFiles sets this to false when a network path is longer than 200 characters.
        /// treeView1_BeforeExpand then collapses the node, cancels the expand and sets the flag
        /// back to true.
        /// </summary>
        private bool expand = true; //to restrict user from opening network path
        public bool ShowVerifyAccessNetwork { get; set; }
        public bool FromVerifyAccessNetwork { get; set; }
        public string strUsernameVerifyAccess { get; set; }
        public string strPasswordVerifyAccess { get; set; }
        public string serverNameVerifyAccess { get; set; }
        public string sUserEnteredUNCVerifyAccess { get; set; }
        public string strNewUNCVerifyAccess { get; set; }
        public string txtDiskImgFilePathText { get; set; }
        public bool RestoreHDDTab { get; set; }

        /// <summary>
        /// Reads and writes the tree's CheckBoxes flag, so it works only after InitializeComponent
        /// has created trvLocalReeview. When true, AfterSelect stops tracking the selected file and
        /// the checked nodes collected in fileNames become the result.
        /// </summary>
        protected bool IsMultiSelectEnabled { get { return trvLocalReeview.CheckBoxes; } set { trvLocalReeview.CheckBoxes = value; } }
        /// <summary>
        /// Together with sUserEnteredUNC, this forms a text substitution: each occurrence of
        /// sUserEnteredUNC in a UNC path built from the tree is replaced by strNewUNC before the
        /// folder is listed. Being static, the pair applies to every dialog instance.
        /// </summary>
        public static string strNewUNC { get; set; } 
        public static List<string> NewUNCList = new List<string>();
        /// <summary>
        /// Shared by all instances. The OK, Close and close-picture handlers clear it, and so does
        /// FormClosing when the user closes the form without submitting.
        /// </summary>
        public static Dictionary<string, string> allUNCPaths = new Dictionary<string, string>();

        /// <summary>
        /// When true, getD also lists the "*.img" files of a network folder. Because it is static,
        /// the setting affects every open dialog.
        /// </summary>
        public static bool fileBrowser { get; set; }
        /// <summary>
        /// currenttds and serverName are set when a server node under "Network" is expanded;
        /// serverName then carries a leading "\\".
        /// </summary>
        public static TreeNode currenttds { get; set; }
        public static string serverName { get; set; }
        public static string usrNme { get; set; }
        public static string paswrd { get; set; }
        public static string sUserEnteredUNC { get; set; }
        public bool IncludeNetworkDrive { get; set; }
        
        #region private properties
        /// <summary>
        /// Sent with HTCAPTION from the mouse-down handler, so Windows moves the form as if its
        /// title bar were dragged.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 0x2;
        /// <summary>
        /// Width in pixels of the edge band that WndProc reports as a resize border.
        /// </summary>
        private const int cGrip = 8;
        private const int cCaption = 25;
        string ELMERAIDRIVE = string.Empty;
        string IBIDDISKIMAGEDATA = string.Empty;
        const string driveLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        
        #endregion

        #region Protected Methods
        protected DirectoryInfo folder;
        protected List<string> fileNames = new List<string>();
        /// <summary>
        /// Set by treeView1_AfterSelect to the file-system path of the selected node: the path with
        /// the root prefix removed, or a "\\server\..." path for network nodes.
        /// </summary>
        protected string FileName { get; set; }
        /// <summary>
        /// This is for filtering the list of filers to browse.
        /// </summary>
        public string Filter
        {
            // Each assignment adds a pattern rather than replacing the list, and stores it in
            // lower case, so "*.IMG" is kept as "*.img". Patterns accumulate for the life of the
            // dialog, and both filter checks compare them with lower-cased extensions.
            set
            {
                lstFilterExtn.Add(value.ToLowerInvariant());
            }
        }
        /// <summary>
        /// The root node's text. Its 11 characters plus the path separator give the 12-character
        /// prefix that the path code strips from FullPath.
        /// </summary>
        const string ROOTNODE = "My Computer";
        #endregion

        #region constructor
        /// <summary>
        /// isFileBrowse is set before the designer code runs. The tree-related settings must come
        /// after InitializeComponent, because they write to controls it creates.
        /// </summary>
        public SystemBrowseDialog(bool isfilebrowse)
        {
            isFileBrowse = isfilebrowse;
            InitializeComponent();
            IncludeNetworkDrive = false;
            // InitializeComponent creates the tree with CheckBoxes set to true; this line turns
            // check boxes off, so single selection is the default.
            IsMultiSelectEnabled = false;
            objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBIDDISKIMAGEDATA = ResourceDictionary.Resources.GetResource("IBIDDISKIMAGEDATA");
            // Runs together with the designer-wired Form2_Load. The tree itself is filled later,
            // in the Shown handler.
            Load += SystemBrowseDialog_Load;
            // Runs last so that every control created above exists when localization renders the
            // form.
            LocalizationUtility.RenderControls(this);
        }
        #endregion
     
        #region form load
        void SystemBrowseDialog_Load(object sender, EventArgs e)
        {
            Reset_Image();
        }

        #endregion       

        #region lblCaptionLocation()

        /// <summary>
        /// Places the caption 15 pixels above the tree. For example, a tree Top of 100 and a
        /// caption height of 15 give Y = 70. Any layout exception is ignored.
        /// </summary>
        public void lblCaptionLocation()
        {
            try
            {
                lblCaption.Location = new Point(lblCaption.Left, trvLocalReeview.Top - lblCaption.Height - 15);
               
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Rebuilds the top level from scratch. It sets isExpanding so that the first expansion,
        /// triggered by the Shown handler, does not block while waiting for the worker thread.
        /// </summary>
        void FillTree()
        {
            try
            {
                string userInfo = string.Empty;
                trvLocalReeview.Nodes.Clear();
                TreeNode tds = trvLocalReeview.Nodes.Add(ROOTNODE, ROOTNODE, (int)impageListIcons.imgRootNode, (int)impageListIcons.imgRootNode);
                isExpanding = true;

                // A Tag of true makes GetSubDirsAndFiles return at once for the root, so expanding
                // it never clears the drive nodes added here.
                tds.Tag = true;
                tds.Expand();
                foreach (DriveInfo dr in DriveInfo.GetDrives())
                {
                    string name = dr.Name;
                    userInfo = name;
                    try
                    {
                        // Network-mapped drives are skipped unless IncludeNetworkDrive was set
                        // after construction; the constructor resets it to false.
                        if (dr.DriveType == DriveType.Network && !IncludeNetworkDrive)
                        {
                            continue;
                        }

                        int imgIndex = dr.DriveType == DriveType.Network ? (int)impageListIcons.imgNetworkNode : (int)impageListIcons.imgDriveNode;
                        TreeNode tdsLocal = new TreeNode(dr.Name, imgIndex, imgIndex);
                        // Placeholder child: it makes the drive expandable and is cleared by
                        // GetSubDirsAndFiles on first expansion.
                        tdsLocal.Nodes.Add("Folder");

                        tds.Nodes.Add(tdsLocal);
                    }
                    catch (Exception exp)
                    {
                        // A failure on one drive, such as a property read that throws, skips only
                        // that drive; the loop goes on with the rest.
                        Console.WriteLine(exp.Message);
                    }
                }
                if (ShowNetworkComputers)
                {
                    TreeNode tdsNetwork = new TreeNode("Network", (int)impageListIcons.imgNetworkNode, (int)impageListIcons.imgNetworkNode);
                    tdsNetwork.Nodes.Add("Folder");
                    tds.Nodes.Add(tdsNetwork);
                }

            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in LocalFolderBrowseDialog.FillTree." + exp.ToString());
            }
        }

        /// <summary>
        /// Lets GetSubDirsAndFiles re-invoke itself on the UI thread with its node argument.
        /// </summary>
        private delegate void DataReceiveHandler(object treenode);

        /// <summary>
        /// Fills one node's children according to where the node sits in the tree. The branches
        /// are: the "Network" node itself, a server directly under it, a deeper network path, or a
        /// local path. Any exception is written to the trace and leaves the node as it was at that
        /// point.
        /// </summary>
        private void GetSubDirsAndFiles(object treenode)
        {
            // Called from the expand thread, this runs the whole method again on the UI thread and
            // returns. All enumeration therefore happens on the UI thread, and the inner
            // InvokeRequired checks take their direct branch.
            if (InvokeRequired)
            {
                this.Invoke(new DataReceiveHandler(GetSubDirsAndFiles), treenode);
                return;
            }
            TreeNode parent = null;
            List<string> filesNames = new List<string>();

            if (treenode is TreeNode) { parent = treenode as TreeNode; }
            else { return; }

            // Nodes tagged true, which is only the root in this code, keep their children
            // untouched.
            if (parent.Tag != null && parent.Tag is bool && (bool)parent.Tag) { return; }

            try
            {
                // The 200-character limit applies only to network paths. The flag reset here makes
                // BeforeExpand collapse the node.
                if (parent.FullPath.Contains("My Computer\\Network\\") && parent.FullPath.Length > 200)
                {
                     expand = false;
                    objUtil.Write_Trace("Path length is too long.The fully qualified file name must be less than 200 characters.");
                    MessageBoxForm.Show("The path is too long.");
                    return;
                }

                string username = Util.CurrentUser(objUtil.APPDATA_PATH);
                string InfoFolderName = new DirectoryInfo(parent.FullPath.Substring(parent.FullPath.IndexOf('\\') + 1).Replace("/\\", "/")).Name;
                string strCommonFldr = ResourceDictionary.Resources.GetResource("IBCOMMON");

                // Expanding "Network" only removes its placeholder; no servers are listed under it
                // here.
                if (parent.Text == "Network")
                {
                    trvLocalReeview.BeginUpdate();

                    if (trvLocalReeview.InvokeRequired)
                    {
                        trvLocalReeview.Invoke(new MethodInvoker(delegate() { parent.Nodes.Clear(); }));
                    }
                    else
                    {
                        parent.Nodes.Clear();
                    }

                    trvLocalReeview.EndUpdate();

                }
                else if (parent.Parent.Text == "Network")
                {
                    // A server node under "Network" only records its "\\name" and the node in the
                    // static fields. Its placeholder stays in place and no children are listed.
                    serverName = parent.Text;
                    currenttds = parent;

                    try
                    {
                        serverName = "\\\\" + serverName;
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error while trying to retrieve folders." + ex.Message);
                        return;
                    }
                }
                else if (parent.FullPath.Contains("My Computer\\Network\\"))
                {
                    // A share or folder below a server node. Because the node sits at least two
                    // levels under "Network", the remaining path always contains a backslash after
                    // the server name.
                    trvLocalReeview.BeginUpdate();

                    if (trvLocalReeview.InvokeRequired)
                    {
                        trvLocalReeview.Invoke(new MethodInvoker(delegate() { parent.Nodes.Clear(); }));
                    }
                    else
                    {
                        parent.Nodes.Clear();
                    }
                    string myComputerLiteral = "My Computer\\Network\\";
                    // For example, "My Computer\Network\srv\share\dir" leaves "srv\share\dir", and
                    // the UNC path built next is "\\srv\share\dir".
                    string serverStr = parent.FullPath.Substring(parent.FullPath.IndexOf(myComputerLiteral) + myComputerLiteral.Length);
                    serverStr = "\\\\" + serverStr.Substring(0, serverStr.IndexOf("\\"));
                    string username1 = "\\\\" + parent.FullPath.Substring(parent.FullPath.IndexOf(myComputerLiteral) + myComputerLiteral.Length);
                    // If sUserEnteredUNC is null, Replace throws and the outer catch logs the
                    // error with the node already emptied.
                    username1 = username1.Replace(sUserEnteredUNC, strNewUNC);
                    getD(username1, parent);
                    
                        trvLocalReeview.EndUpdate();
                }
                else
                {
                    // Local path: the enumerated path is FullPath after the first backslash, with
                    // "/\" reduced to "/" for a "/" root.
                    trvLocalReeview.BeginUpdate();
                    if (trvLocalReeview.InvokeRequired)
                    {
                        trvLocalReeview.Invoke(new MethodInvoker(delegate() { parent.Nodes.Clear(); }));
                    }
                    else
                    {
                        parent.Nodes.Clear();
                    }
                    foreach (FileData f in FastDirectoryEnumerator.EnumerateFiles(parent.FullPath.Substring(parent.FullPath.IndexOf('\\') + 1).Replace("/\\", "/")))
                    {
                        // Skips "." and "..". An entry is dropped only if its attributes equal
                        // exactly Hidden | System | Directory; an entry with any other
                        // combination, including extra flags, is kept.
                        if (!f.Name.Equals(".") && !f.Name.Equals("..")
                            && f.Attributes != (FileAttributes.Hidden | FileAttributes.System | FileAttributes.Directory))
                        {
                            if ((f.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                            {
                                TreeNode newNode = new TreeNode(f.Name, (int)impageListIcons.imgFolderNode, (int)impageListIcons.imgFolderNode);
                                // Each subfolder gets its own placeholder, so it can be expanded
                                // lazily in turn.
                                newNode.Nodes.Add("Folder");
                                if (trvLocalReeview.InvokeRequired)
                                {
                                    trvLocalReeview.Invoke(new MethodInvoker(delegate { parent.Nodes.Add(newNode); }));
                                }
                                else
                                {
                                    parent.Nodes.Add(newNode);
                                }
                            }
                            else
                            {
                                // Files are collected first and added after all folders, so
                                // folders always appear before files in the node.
                                filesNames.Add(f.Name);
                            }
                        }
                    }

                    //handle file names
                    if (isFileBrowse)
                    {
                        // Folder mode never shows files. In file mode, only names containing a dot
                        // are considered, so extensionless files are never listed.
                        foreach (string file in filesNames)
                        {
                            if (file.Contains("."))
                            {
                                // An empty filter list or "*.*" accepts every file. Otherwise a
                                // pattern must contain "*" plus the extension, compared in
                                // lower case.
                                if (lstFilterExtn.Count == 0 || lstFilterExtn.Contains("*.*") || lstFilterExtn.Any(tmplstErrLine => tmplstErrLine.Contains(string.Format("*{0}", file.Substring(file.LastIndexOf('.')).ToLowerInvariant()))))
                                {
                                    TreeNode newNode = new TreeNode(file, (int)impageListIcons.imgFileNode, (int)impageListIcons.imgFileNode);
                                    if (trvLocalReeview.InvokeRequired)
                                    {
                                        trvLocalReeview.Invoke(new MethodInvoker(delegate { parent.Nodes.Add(newNode); }));
                                    }
                                    else
                                    {
                                        parent.Nodes.Add(newNode);
                                    }
                                }
                            }
                        }
                    }

                    // Ends the batch started by BeginUpdate, so the tree repaints once rather than
                    // once per added node.
                    trvLocalReeview.EndUpdate();
                }
            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Error in LocalFolderBrowseDialog.GetSubDirsAndFiles." + exp.ToString());
            }
        }

        /// <summary>
        /// Rewrites the per-user MapIMDet.txt. The new entry, marked currentuse="1", goes first.
        /// Existing entries are copied or rewritten as described below, and the result is written
        /// back in Unicode encoding.
        /// </summary>
        void SaveMapDetails(string serverName, string strUsername, string strPassword, string driveType)
        {
            objUtil.Write_Trace("Saving Map Drive Details");
            string mapDrive = string.Empty;
            string fileName = string.Empty;
            string pathProfile = string.Empty;
            string strSaveMapDetails = string.Empty;
            string DetailsToWrite = string.Empty;

            try
            {
                strPassword = Util.EncryptPwd(strPassword);
                // The password passes through Util.EncryptPwd before being stored. Only "&" and
                // "'" are escaped, and this happens after the whole line has been assembled.
                DetailsToWrite = ("<item drive=\"*\" unc=\"" + serverName + "\" username=\"" + strUsername + "\" password=\"" + strPassword + "\" currentuse=\"1\"/>").Replace("&", "&amp;").Replace("'", "&apos;");
                string strCommonFldr = ResourceDictionary.Resources.GetResource("IBCOMMON");
                string mapBriveDorFileName = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
                string mapBackupBriveDorProfile = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
                string mapBackupIserverProfle = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
                string fileContent = string.Empty;
                string username = Util.CurrentUser(objUtil.APPDATA_PATH);
                objUtil.ReadUserProfile(objUtil.APPDATA_PATH + strCommonFldr + "\\", mapBriveDorFileName, mapBackupBriveDorProfile, "username", ref fileContent);
                // The folder is APPDATA_PATH, the IBCOMMON resource folder, the value read from
                // the profile, and the current user, each separated by a backslash.
                mapDrive = objUtil.APPDATA_PATH + strCommonFldr + "\\" + fileContent + "\\" + username + "\\";
                fileName = mapDrive + "MapIMDet.txt";

                // The old contents are read into strSaveMapDetails and the file is deleted, so the
                // write below produces a fresh file. Any later exception is caught after this
                // deletion, and in that case nothing is written.
                if (File.Exists(fileName))
                {
                    objUtil.Write_Trace("SystemBrowseDialog.SaveMapDetails: Deleting file " + fileName);
                    objUtil.Read_File(objUtil.APPDATA_PATH + strCommonFldr + "\\" + fileContent + "\\" + username + "\\", "MapIMDet.txt", ref strSaveMapDetails);
                    Util.DeleteFileEx(fileName);
                }

                // Each non-empty line is handled separately. Lines without "drive" in them are
                // dropped.
                string[] elements = strSaveMapDetails.Split(new Char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string element in elements)
                {
                    if (element.Contains("drive"))
                    {
                        XmlReader xmlReader;
                        xmlReader = XmlReader.Create(new StringReader(element));
                        xmlReader.Read();
                        // Compares the attribute with two backslash characters. Entries with any
                        // other drive value, including the "*" written above, are kept verbatim.
                        if (xmlReader.GetAttribute("drive").Trim() != "\\\\")
                        {
                            DetailsToWrite = DetailsToWrite + Environment.NewLine + element;
                        }
                        else
                        {
                            // Entries with the "\\" drive value and the same UNC as serverName are
                            // dropped, since the new first line replaces them. Others are
                            // rewritten with currentuse="0".
                            if (xmlReader.GetAttribute("unc").Trim() != serverName)
                            {

                                // GetAttribute returns unescaped text, so "&" and "'" are escaped
                                // again before the line is written out. A missing attribute makes
                                // Trim throw, which ends the method through the catch.
                                string valueToWrite = "<item drive=\"" + xmlReader.GetAttribute("drive").Trim() + "\" unc=\"" + xmlReader.GetAttribute("unc").Trim() + "\" username=\"" + xmlReader.GetAttribute("username").Trim() + "\" password=\"" + xmlReader.GetAttribute("password").Trim() + "\" currentuse=\"0\"/>";
                                valueToWrite = valueToWrite.Replace("&", "&amp;");
                                valueToWrite = valueToWrite.Replace("'", "&apos;");
                                DetailsToWrite = DetailsToWrite + Environment.NewLine + valueToWrite;
                            }
                        }
                    }


                }
                // The file was deleted above, so the appended text forms the whole new file.
                objUtil.WriteFile_Append(objUtil.APPDATA_PATH + strCommonFldr + "\\" + fileContent + "\\" + username + "\\", "MapIMDet.txt", DetailsToWrite, Encoding.Unicode);
                objUtil.Write_Trace("SystemBrowseDialog.SaveMapDetails: Details saved to file " + fileName);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalFolderBrowseDialog.SaveMapDetails." + ex.ToString());
            }
        }

        /// <summary>
        /// Lists the top-level subfolders of a UNC path, plus "*.img" files when fileBrowser is
        /// set, as children of tds. It does not apply lstFilterExtn.
        /// </summary>
        public void getD(string servername, TreeNode tds)
        {
            List<string> filesNames = new List<string>();
            DirectoryInfo d = new DirectoryInfo(servername);

            try
            {
                // Only the top level is read; deeper levels are fetched when the added placeholder
                // nodes are expanded.
                string[] dirs = Directory.GetDirectories(servername, "*", SearchOption.TopDirectoryOnly);
                foreach (var dir in dirs)
                {
                    string existingPath = dir.Substring(servername.Length);
                    // Keeps each directory whose text after the servername prefix differs from
                    // "$Recycle.Bin", compared case-insensitively.
                    if (string.Compare("$Recycle.Bin", existingPath, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        filesNames.Add(dir);
                    }
                }

                foreach (string file in filesNames)
                {
                    DirectoryInfo di = new DirectoryInfo(file);
                    TreeNode newNode = new TreeNode(di.Name, (int)impageListIcons.imgFolderNode, (int)impageListIcons.imgFolderNode);
                    newNode.Nodes.Add("Folder");
                    if (trvLocalReeview.InvokeRequired)
                    {
                        trvLocalReeview.Invoke(new MethodInvoker(delegate { tds.Nodes.Add(newNode); }));
                    }
                    else
                    {
                        tds.Nodes.Add(newNode);
                    }
                }
                // Image files get no placeholder because they are leaves. Any exception is written
                // to the trace, and nodes already added stay in the tree.
                if (fileBrowser)
                {
                    string[] dirFiles = Directory.GetFiles(servername, "*.img", SearchOption.TopDirectoryOnly);
                    foreach (var dirFile in dirFiles)
                    {
                        FileInfo fi = new FileInfo(dirFile);
                        TreeNode newNode = new TreeNode(fi.Name, (int)impageListIcons.imgFileNode, (int)impageListIcons.imgFileNode);
                        if (trvLocalReeview.InvokeRequired)
                        {
                            trvLocalReeview.Invoke(new MethodInvoker(delegate { tds.Nodes.Add(newNode); }));
                        }
                        else
                        {
                            tds.Nodes.Add(newNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalFolderBrowseDialog.GetD." + ex.ToString());
            }
        }

        /// <summary>
        /// List of extensions.
        /// </summary>
        List<string> lstFilterExtn = new List<string>();
        /// <summary>
        /// The nodes currently checked. Together with fileNames it keeps one entry per node and per
        /// path in multi-select mode.
        /// </summary>
        List<TreeNode> treeSelectedNodes = new List<TreeNode>();



        void LoadExtensions(string filter)
        {
            filter.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

        }

        /// <summary>
        /// Updates folder before each selection. The same length rule is used in
        /// treeView1_BeforeExpand.
        /// </summary>
        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // Paths longer than 12 characters lie below the root; for example, "My
                // Computer\C:\" becomes "C:\". The root alone becomes a relative "My Computer"
                // path, which info then reports as missing.
                if (e.Node.FullPath.Length > 12)
                {
                    folder = new DirectoryInfo(e.Node.FullPath.Substring(e.Node.FullPath.IndexOf('\\') + 1).Replace("/\\", "/"));
                }
                else
                {
                    folder = new DirectoryInfo(e.Node.FullPath);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// In multi-select file mode with nothing checked, OK is refused: the button is disabled
        /// and fileNames is emptied. Otherwise the dialog closes with DialogResult.OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (isFileBrowse && IsMultiSelectEnabled && !IsAnyNodeChecked(trvLocalReeview.Nodes))
            {
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SEL_ONE_FL"));
                btnOK.Enabled = false;
                fileNames.Clear();
            }
            else
            {
                allUNCPaths.Clear();
                DialogResult = DialogResult.OK;
                // Set before Close, so FormClosing treats this close as a submission and does not
                // clear the shared state.
                IsSubmitted = true;
                Close();
            }
        }

        /// <summary>
        /// The selected node's tree path, with the root prefix kept, after FixPath collapses its
        /// first doubled backslash. It is null when nothing is selected.
        /// </summary>
        public string FullPath
        {
            get
            {
                if (trvLocalReeview.SelectedNode == null)
                {
                    return null;
                }
                return FixPath(trvLocalReeview.SelectedNode);
            }
        }

        /// <summary>
        /// Returns folder only when it names an existing directory; otherwise null.
        /// </summary>
        public DirectoryInfo info
        {
            get
            {
                if (folder == null || !folder.Exists)
                {
                    return null;
                }
                return folder;
            }
        }
        /// <summary>
        /// For "My Computer\C:\\Windows", the first "\\" is at index 14, and removing one character
        /// gives "My Computer\C:\Windows". Only the first occurrence is changed.
        /// </summary>
        string FixPath(TreeNode node)
        {
            string retValue = "";

            try
            {
                retValue = node.FullPath;
                int i = retValue.IndexOf("\\\\");
                // An index of 0 or 1 is left alone, so a path starting with "\\" keeps its leading
                // pair.
                if (i > 1)
                {
                    retValue = node.FullPath.Remove(i, 1);
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp.Message);
            }

            return retValue;
        }

        #region beforeExpand
        /// <summary>
        /// Expands one node at a time. It shows a wait cursor, runs GetSubDirsAndFiles on a thread
        /// and, outside the initial fill, pumps messages until that thread ends. Afterwards it
        /// records the node's folder and resets the flags.
        /// </summary>
        private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // bIsExpanding guards against re-entry: Application.DoEvents below can deliver
                // another expand request while one is still in progress.
                if (bIsExpanding)
                {
                    e.Cancel = true;
                    return;
                }
                Cursor = Cursors.WaitCursor;
                bIsExpanding = true;

                // The thread immediately marshals GetSubDirsAndFiles onto the UI thread with
                // Invoke, so that call can only finish while this thread keeps pumping messages.
                Thread fThread = new Thread(new ParameterizedThreadStart(GetSubDirsAndFiles));
                fThread.Start(e.Node);

                // The loop with DoEvents lets the marshalled call run. During the initial fill,
                // isExpanding skips the wait and the call runs once the message loop resumes.
                if (!isExpanding)
                {
                    while (fThread.IsAlive)
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }
                }
                Cursor = Cursors.Default;

                // Hides the connecting panel and clears the re-entry guard in one assignment.
                fpnlConnecting.Visible = bIsExpanding = false;

                //closed incase of network drive is not exists
                if (!expand == true)
                {
                    // Undoes the expand for an over-long network path and re-arms the flag for the
                    // next attempt.
                    e.Node.Collapse();
                    expand = true;
                    e.Cancel = true;
                }


                //to show the path length is too long in the trace folder
                if (e.Node.FullPath.Length > 200)
                {
                    // Over-long paths are only traced, and folder keeps its previous value.
                    objUtil.Write_Trace("Path length is too long." + e.Node.FullPath);
                }
                else if (e.Node.FullPath.Length > 12)
                {
                    // For example, "My Computer\C:\\Windows" becomes "C:\\Windows" before it is
                    // wrapped in DirectoryInfo.
                    folder = new DirectoryInfo(e.Node.FullPath.Substring(e.Node.FullPath.IndexOf('\\') + 1).Replace("/\\", "/"));
                }
                else
                {
                    folder = new DirectoryInfo(e.Node.FullPath);
                }

                isExpanding = false;
                bIsExpanding = false;

            }
            catch (Exception exp)
            {
                objUtil.Write_Trace("Exception occured in LocalFolderBrowseDialog.treeView1_beforeExpand" + exp.ToString());
                return;
            }

        }
        #endregion

        #region FormLoad()
        /// <summary>
        /// Runs on every Load and resets FromVerifyAccessNetwork to false; exceptions are ignored.
        /// </summary>
        private void Form2_Load(object sender, EventArgs e)
        {
            try
            {
                trvLocalReeview.Refresh();
                FromVerifyAccessNetwork = false;
            }
            catch { }
        }
        #endregion

        #region treeView1_afterSelect()

        /// <summary>
        /// Sets FileName and the OK button from the newly selected node. File mode accepts only
        /// existing files that have an extension. Folder mode accepts any node below the root
        /// except "Network" and the server nodes under it.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (isFileBrowse)
                {
                    // In multi-select mode the check boxes decide the result, so selection changes
                    // nothing here.
                    if (IsMultiSelectEnabled)
                    {
                        return;
                    }
                    // For example, "My Computer\Network\srv\share\a.img" yields FileName
                    // "\\srv\share\a.img". If no backslash follows the server name, IndexOf
                    // returns -1 and Substring throws, which the outer catch absorbs.
                    if (e.Node != null && !string.IsNullOrEmpty(e.Node.FullPath) && e.Node.FullPath.Contains("My Computer\\Network\\"))
                    {
                        string myComputerLiteral1 = "My Computer\\Network\\";
                        string serverStr1 = e.Node.FullPath.Substring(e.Node.FullPath.IndexOf(myComputerLiteral1) + myComputerLiteral1.Length);
                        serverStr1 = "\\\\" + serverStr1.Substring(0, serverStr1.IndexOf("\\"));
                        string username12 = "\\\\" + e.Node.FullPath.Substring(e.Node.FullPath.IndexOf(myComputerLiteral1) + myComputerLiteral1.Length);
                        FileName = username12;

                    }
                    else if (e.Node != null && !string.IsNullOrEmpty(e.Node.FullPath))
                    {
                        FileName = e.Node.FullPath.Substring(e.Node.FullPath.IndexOf("\\") + 1);
                        // Drops the 12-character "My Computer\" prefix, so "My Computer\C:\\a.img"
                        // becomes "C:\\a.img".
                        FileName = e.Node.FullPath.Substring(12);
                    }
                    FileInfo file;
                    try
                    {
                        file = new FileInfo(FileName);
                        // A folder or missing file returns here and leaves OK in whatever state
                        // the previous selection gave it.
                        if (!file.Exists) { return; }
                        if (string.IsNullOrEmpty(file.Extension)) { btnOK.Enabled = false; return; }
                    }
                    catch (Exception ex)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_INVALID_FL"));
                        return;
                    }
                    if (file == null || (lstFilterExtn.Contains("*.*") && lstFilterExtn.Contains(string.Format("*{0}", file.Extension).ToLowerInvariant())))
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_INVALID_FL"));
                        return;
                    }
                    btnOK.Enabled = !IsMultiSelectEnabled;
                }
                else
                {
                    // The "Network" node and the server nodes below it cannot be chosen as
                    // folders. The root cannot be chosen either, because it has no parent.
                    if (e.Node.Text == "Network" || (e.Node.Parent != null && e.Node.Parent.Text == "Network"))
                    {
                        btnOK.Enabled = false;
                    }
                    else
                    {
                        btnOK.Enabled = (e.Node.Parent != null);
                    }

                }
            }
            catch { }

        }
        #endregion       
    
        private void Reset_Image(Button  btnButton)
        {
        }

        private void Reset_Image()
        {
        }

        private void btnOK_MouseOver(object sender, EventArgs e)
        {
            Reset_Image(btnOK);
        }

        private void btnClose_MouseMove(object sender, EventArgs e)
        {
            Reset_Image(btnClose);
        }

        private void frmLocalFolderBrowse_MouseOver(object sender, EventArgs e)
        {
            Reset_Image();
        }

        /// <summary>
        /// Closes without setting DialogResult and clears the shared UNC map.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                allUNCPaths.Clear();
                Close();
            }
            catch
            { }
        }
             
        #region trvLocalReeview_AfterCheck
        /// <summary>
        /// Keeps treeSelectedNodes and fileNames in step with the check boxes and enables OK while
        /// at least one node anywhere in the tree is checked. A check that fails the filter is
        /// undone at once.
        /// </summary>
        private void trvLocalReeview_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                string filePath = string.Empty;
                if (e.Node != null && !string.IsNullOrEmpty(e.Node.FullPath))
                {
                    filePath = e.Node.FullPath.Substring(e.Node.FullPath.IndexOf("\\") + 1);
                    // Collapses a double backslash left by the drive node text; for example,
                    // "C:\\x.img" becomes "C:\x.img", and "/\tmp" under the root "/" becomes "/tmp".
                    filePath = filePath.Replace("\\\\", "\\").Replace("/\\", "/");
                }
                if (e.Node != null && e.Node.Checked)
                {
                    FileInfo file;
                    try
                    {
                        file = new FileInfo(filePath);
                    }
                    catch (Exception ex)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_INVALID_FL"));
                        e.Node.Checked = false;
                        return;
                    }
                    // With filters set, a checked node is accepted only if the list holds "*.*" or
                    // exactly "*" plus its lower-cased extension. "x.IMG" becomes "*.img". A
                    // folder such as "C:\Windows" has an empty extension, so it yields "*" and is
                    // rejected.
                    if (lstFilterExtn.Count > 0)
                    {
                        if (file == null || (!lstFilterExtn.Contains("*.*") && !lstFilterExtn.Contains(string.Format("*{0}", file.Extension).ToLowerInvariant())))
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_INVALID_FL"));
                            e.Node.Checked = false;
                            return;
                        }
                    }
                    // A node is recorded once, and its path is added only if it is not already in
                    // fileNames.
                    if (!treeSelectedNodes.Contains(e.Node))
                    {
                        treeSelectedNodes.Add(e.Node);
                        if (fileNames == null)
                        {
                            fileNames = new List<string>();
                        }
                        if (!fileNames.Contains(filePath))
                        {
                            fileNames.Add(filePath);
                        }
                    }
                }
                else
                {
                    // Unchecking, including the rollback above, removes the node and its path if
                    // they are present.
                    if (treeSelectedNodes.Contains(e.Node))
                    {
                        treeSelectedNodes.Remove(e.Node);
                    }
                    if (fileNames != null && fileNames.Contains(filePath))
                    {
                        fileNames.Remove(filePath);
                    }
                }
                // Rescans the whole tree rather than relying on the lists. When nothing is
                // checked, fileNames is emptied.
                if (IsAnyNodeChecked(trvLocalReeview.Nodes))
                {
                    btnOK.Enabled = true;
                }
                else
                {
                    btnOK.Enabled = false;
                    fileNames.Clear();
                }
            }
            catch
            { }
        }
        #endregion 

        #region IsAnyNodeChecked()
        /// <summary>
        /// To check if any node is checked
        /// </summary>
        bool IsAnyNodeChecked(TreeNodeCollection tnc)
        {
            try
            {
                bool isChecked = false;
                // Depth-first search that stops at the first checked node. A node's children are
                // searched only when the node itself is unchecked. An empty collection or any
                // exception yields false.
                foreach (TreeNode tn in tnc)
                {
                    if (tn.Checked)
                    {
                        isChecked = true;
                        break;
                    }
                    else
                    {
                        isChecked = IsAnyNodeChecked(tn.Nodes);
                        if (isChecked) break;
                    }
                }
                return isChecked;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion 

        #region SystemBrowseDialog_MouseDown()
        /// <summary>
        /// Handles the form mouse down event to move the form.
        /// </summary>
        private void SystemBrowseDialog_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                // Releasing the mouse capture first lets Windows start its own caption-drag loop
                // from this button press.
                SendMessage(Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
            catch (Exception ex)
            { }
        }
        #endregion

        #region WndProc()
        /// <summary>
        /// Handles WM_NCHITTEST so the cGrip-pixel band along the left, right and bottom edges, and
        /// all four corners, act as resize borders; everything else goes to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == 0x84)
                {  // Trap WM_NCHITTEST
                    Point pos = Cursor.Position;
                    pos = this.PointToClient(pos);
                    // Corners are tested before edges, so a point in a corner square resizes
                    // diagonally. For example, with a 573 x 428 client area, (570, 425) lies in
                    // both the right and bottom bands and returns HTBOTTOMRIGHT. The top edge has
                    // no band outside its corners.
                    if (pos.X >= this.ClientSize.Width - cGrip && pos.Y >= this.ClientSize.Height - cGrip)
                    {
                        m.Result = (IntPtr)17; // HTBOTTOMRIGHT
                        return;
                    }
                    if (pos.X >= this.ClientSize.Width - cGrip && pos.Y <= cGrip)
                    {
                        m.Result = (IntPtr)14; // HTTOPRIGHT
                        return;
                    }
                    if (pos.X <= cGrip && pos.Y <= cGrip)
                    {
                        m.Result = (IntPtr)13; // HTTOPLEFT
                        return;
                    }
                    if (pos.X <= cGrip && pos.Y >= this.ClientSize.Height - cGrip)
                    {
                        m.Result = (IntPtr)16; // HTBOTTOMLEFT
                        return;
                    }
                    if (pos.X >= this.ClientSize.Width - cGrip)
                    {
                        m.Result = (IntPtr)11; // HTRIGHT
                        return;
                    }
                    if (pos.X <= cGrip)
                    {
                        m.Result = (IntPtr)10; // HTLEFT
                        return;
                    }
                    if (pos.Y >= this.ClientSize.Height - cGrip)
                    {
                        m.Result = (IntPtr)15; // HTBOTTOM
                        return;
                    }

                }
                base.WndProc(ref m);
            }
            catch (Exception ex)
            { }
        }
        #endregion 
        
        /// <summary>
        /// Repaints the form, without its child controls, once the user finishes resizing.
        /// </summary>
        private void SystemBrowseDialog_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                Invalidate(false);
            }
            catch { }
        }

        #region picClose_Click
        /// <summary>
        /// Closes the same way as the Close button.
        /// </summary>
        private void picClose_Click(object sender, EventArgs e)
        {
            allUNCPaths.Clear();
            Close();
        }
        #endregion 

        /// <summary>
        /// A user close without a prior OK clears the shared UNC map. After a submitted close,
        /// IsSubmitted is reset, so the next showing starts unsubmitted.
        /// </summary>
        private void SystemBrowseDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && (!IsSubmitted))
            {
                allUNCPaths.Clear();
                return;
            }
            IsSubmitted = false;
        }


       public bool bIsBackup { get; set;}
       
        /// <summary>
        /// isExpanding is true only from FillTree until the first expand completes. bIsExpanding is
        /// true while a BeforeExpand is in progress. IsSubmitted is set by OK and read in
        /// FormClosing.
        /// </summary>
        bool isExpanding;
        bool bIsExpanding;
        public bool isFileBrowse;
        bool IsSubmitted;

      

        #region SystemBrowseDialog_Shown

        /// <summary>
        /// The tree is built here rather than in Load, so it is filled after the form is first
        /// displayed. Expanding the root starts the first pass of treeView1_BeforeExpand.
        /// </summary>
        private void SystemBrowseDialog_Shown(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                FillTree();

                if (trvLocalReeview.Nodes != null && trvLocalReeview.Nodes.Count > 0) { trvLocalReeview.Nodes[0].Expand(); }
                
                Cursor = Cursors.Default;
            }
            catch { }
        }
        #endregion

        #region SystemBrowseDialog_Resize
        /// <summary>
        /// Repaints the whole form so the separator bar is redrawn at the new width.
        /// </summary>
        private void SystemBrowseDialog_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }
        #endregion 

        #region DrawRoundedRectangle
        /// <summary>
        /// Shrinks the bounds by the pen width, rounded up, on every side so the stroke stays
        /// inside them. It then traces four arcs of diameter CornerRadius clockwise from the
        /// top-left, fills the path and outlines it. With a 1-pixel pen, a 572 x 5 rectangle at (0,
        /// y) becomes 570 x 3 at (1, y + 1).
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);

                DrawPen.StartCap = DrawPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                gfx.FillPath(new SolidBrush(FillColor), gfxPath);
                gfx.DrawPath(DrawPen, gfxPath);
            }
            catch
            {
            }
        }
        #endregion 

        #region SystemBrowseDialog_Paint
        /// <summary>
        /// Draws a 5-pixel light-blue bar across the form, 10 pixels below the title label. With
        /// the designer layout, a label bottom of 37 puts the bar at y = 47. Painting errors are
        /// ignored.
        /// </summary>
        private void SystemBrowseDialog_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics gfx = e.Graphics;
                Rectangle bounds = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                bounds = new Rectangle(0, this.lbl_TitleLocalBrwseDialg.Bottom + 10, this.Width - 1, 5);
                Pen pen2 = new Pen(Color.LightBlue);
                DrawRoundedRectangle(gfx, bounds, 1, pen2, Color.LightBlue);
                pen2.Dispose();
            }
            catch
            {
            }
        }
        #endregion 

        #region
        /// <summary>
        /// The text shown above the tree; derived forms or callers can set it to describe what to
        /// pick.
        /// </summary>
        public string Caption
        {
            get { return this.lblCaption.Text; }
            set { this.lblCaption.Text = value; }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code


        /// <summary>
        /// Designer layout. It sets CheckBoxes to true, which the constructor then turns off, and
        /// starts with OK disabled until a selection or check enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemBrowseDialog));
            this.trvLocalReeview = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblCaption = new System.Windows.Forms.Label();
            this.lbl_TitleLocalBrwseDialg = new System.Windows.Forms.Label();
            this.pic_Resize = new System.Windows.Forms.PictureBox();
            this.picClose = new System.Windows.Forms.PictureBox();
            this.btnClose = new CustomButton();
            this.btnOK = new CustomButton();
            this.fpnlConnecting = new System.Windows.Forms.FlowLayoutPanel();
            this.lblConnecting = new System.Windows.Forms.Label();
            this.pictConnectingDots = new System.Windows.Forms.PictureBox();
            this.tooltipLocalBkp = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Resize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).BeginInit();
            this.fpnlConnecting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnectingDots)).BeginInit();
            this.SuspendLayout();
            // 
            // trvLocalReeview
            // 
            this.trvLocalReeview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.trvLocalReeview.CheckBoxes = true;
            this.trvLocalReeview.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.trvLocalReeview.ImageIndex = 0;
            this.trvLocalReeview.ImageList = this.imageList1;
            this.trvLocalReeview.Location = new System.Drawing.Point(20, 100);
            this.trvLocalReeview.Name = "trvLocalReeview";
            this.trvLocalReeview.SelectedImageIndex = 0;
            this.trvLocalReeview.Size = new System.Drawing.Size(530, 275);
            this.trvLocalReeview.TabIndex = 2;
            this.trvLocalReeview.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvLocalReeview_AfterCheck);
            this.trvLocalReeview.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeExpand);
            this.trvLocalReeview.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.trvLocalReeview.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "idewin_ico_local.bmp");
            this.imageList1.Images.SetKeyName(1, "idewin_ico_drive.bmp");
            this.imageList1.Images.SetKeyName(2, "idewin_ico_netdrive.bmp");
            this.imageList1.Images.SetKeyName(3, "Folder.bmp");
            this.imageList1.Images.SetKeyName(4, "Leaf.bmp");
            // 
            // lblCaption
            // 
            this.lblCaption.AutoSize = true;
            this.lblCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblCaption.Location = new System.Drawing.Point(19, 69);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(85, 15);
            this.lblCaption.TabIndex = 26;
            this.lblCaption.Text = "Select a folder";
            // 
            // lbl_TitleLocalBrwseDialg
            // 
            this.lbl_TitleLocalBrwseDialg.AutoSize = true;
            this.lbl_TitleLocalBrwseDialg.BackColor = System.Drawing.Color.Transparent;
            this.lbl_TitleLocalBrwseDialg.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lbl_TitleLocalBrwseDialg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lbl_TitleLocalBrwseDialg.Location = new System.Drawing.Point(20, 18);
            this.lbl_TitleLocalBrwseDialg.Name = "lbl_TitleLocalBrwseDialg";
            this.lbl_TitleLocalBrwseDialg.Size = new System.Drawing.Size(174, 19);
            this.lbl_TitleLocalBrwseDialg.TabIndex = 44;
            this.lbl_TitleLocalBrwseDialg.Text = "Browse My Computer";
            // 
            // pic_Resize
            // 
            this.pic_Resize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Resize.BackColor = System.Drawing.Color.Transparent;
            this.pic_Resize.Image = global::UserControls.Properties.Resources.ide_main_dragresize;
            this.pic_Resize.Location = new System.Drawing.Point(558, 414);
            this.pic_Resize.Name = "pic_Resize";
            this.pic_Resize.Size = new System.Drawing.Size(14, 13);
            this.pic_Resize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Resize.TabIndex = 50;
            this.pic_Resize.TabStop = false;
            // 
            // picClose
            // 
            this.picClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picClose.BackColor = System.Drawing.Color.Transparent;
            this.picClose.Image = ((System.Drawing.Image)(resources.GetObject("picClose.Image")));
            this.picClose.Location = new System.Drawing.Point(557, 4);
            this.picClose.Name = "picClose";
            this.picClose.Size = new System.Drawing.Size(9, 12);
            this.picClose.TabIndex = 51;
            this.picClose.TabStop = false;
            this.picClose.Click += new System.EventHandler(this.picClose_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.AutoSize = true;
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BorderThicknes = 1;
            this.btnClose.CornerRadius.All = 0;
            this.btnClose.CornerRadius.BottomLeft = 0;
            this.btnClose.CornerRadius.BottomRight = 0;
            this.btnClose.CornerRadius.TopLeft = 0;
            this.btnClose.CornerRadius.TopRight = 0;
            this.btnClose.CustomStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnClose.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(214)))), ((int)(((byte)(244)))));
            this.btnClose.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnClose.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnClose.CustomStyle.EndPoint1 = 0;
            this.btnClose.CustomStyle.EndPoint2 = 0;
            this.btnClose.CustomStyle.HasMultiColor = false;
            this.btnClose.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnClose.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClose.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnClose.FlatAppearance.BorderSize = 0;
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnClose.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnClose.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnClose.ImageStyle.ShowImage = false;
            this.btnClose.Location = new System.Drawing.Point(405, 384);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(68, 27);
            this.btnClose.TabIndex = 52;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.AutoSize = true;
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BorderThicknes = 0;
            this.btnOK.CornerRadius.All = 0;
            this.btnOK.CornerRadius.BottomLeft = 0;
            this.btnOK.CornerRadius.BottomRight = 0;
            this.btnOK.CornerRadius.TopLeft = 0;
            this.btnOK.CornerRadius.TopRight = 0;
            this.btnOK.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOK.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(73)))), ((int)(((byte)(122)))));
            this.btnOK.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOK.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOK.CustomStyle.EndPoint1 = 0;
            this.btnOK.CustomStyle.EndPoint2 = 0;
            this.btnOK.CustomStyle.HasMultiColor = false;
            this.btnOK.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(53)))), ((int)(((byte)(96)))));
            this.btnOK.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnOK.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.btnOK.Enabled = false;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOK.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOK.ImageStyle.ShowImage = false;
            this.btnOK.Location = new System.Drawing.Point(479, 384);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(71, 27);
            this.btnOK.TabIndex = 53;
            this.btnOK.Text = "Select";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // fpnlConnecting
            // 
            this.fpnlConnecting.BackColor = System.Drawing.Color.Transparent;
            this.fpnlConnecting.Controls.Add(this.lblConnecting);
            this.fpnlConnecting.Controls.Add(this.pictConnectingDots);
            this.fpnlConnecting.Location = new System.Drawing.Point(14, 387);
            this.fpnlConnecting.Name = "fpnlConnecting";
            this.fpnlConnecting.Size = new System.Drawing.Size(146, 28);
            this.fpnlConnecting.TabIndex = 132;
            this.fpnlConnecting.Visible = false;
            // 
            // lblConnecting
            // 
            this.lblConnecting.AutoSize = true;
            this.lblConnecting.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblConnecting.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblConnecting.Location = new System.Drawing.Point(5, 5);
            this.lblConnecting.Margin = new System.Windows.Forms.Padding(5);
            this.lblConnecting.Name = "lblConnecting";
            this.lblConnecting.Size = new System.Drawing.Size(77, 16);
            this.lblConnecting.TabIndex = 130;
            this.lblConnecting.Text = "Connecting ";
            // 
            // pictConnectingDots
            // 
            this.pictConnectingDots.Image = global::UserControls.Properties.Resources.connecting;
            this.pictConnectingDots.Location = new System.Drawing.Point(87, 12);
            this.pictConnectingDots.Margin = new System.Windows.Forms.Padding(0, 12, 5, 5);
            this.pictConnectingDots.Name = "pictConnectingDots";
            this.pictConnectingDots.Size = new System.Drawing.Size(23, 5);
            this.pictConnectingDots.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictConnectingDots.TabIndex = 131;
            this.pictConnectingDots.TabStop = false;
            // 
            // tooltipLocalBkp
            // 
            this.tooltipLocalBkp.AutomaticDelay = 3000;
            this.tooltipLocalBkp.AutoPopDelay = 30000;
            this.tooltipLocalBkp.InitialDelay = 200;
            this.tooltipLocalBkp.IsBalloon = true;
            this.tooltipLocalBkp.ReshowDelay = 200;
            this.tooltipLocalBkp.ShowAlways = true;
            // 
            // SystemBrowseDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(573, 428);
            this.ControlBox = false;
            this.Controls.Add(this.fpnlConnecting);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.picClose);
            this.Controls.Add(this.pic_Resize);
            this.Controls.Add(this.lbl_TitleLocalBrwseDialg);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.trvLocalReeview);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(573, 428);
            this.Name = "SystemBrowseDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.Form2_Load);
            this.Shown += new System.EventHandler(this.SystemBrowseDialog_Shown);
            this.ResizeEnd += new System.EventHandler(this.SystemBrowseDialog_ResizeEnd);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SystemBrowseDialog_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SystemBrowseDialog_MouseDown);
            this.MouseHover += new System.EventHandler(this.frmLocalFolderBrowse_MouseOver);
            this.Resize += new System.EventHandler(this.SystemBrowseDialog_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Resize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose)).EndInit();
            this.fpnlConnecting.ResumeLayout(false);
            this.fpnlConnecting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictConnectingDots)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion

        #region Private Declarations
        /// <summary>
        /// Created in the constructor from Util.GetLocalPath() and the application startup path. It
        /// provides the trace log and the application-data paths used by SaveMapDetails.
        /// </summary>
        private Util objUtil;
        private System.ComponentModel.IContainer components;
        protected TreeView trvLocalReeview;
        private Label lblCaption;
        private Label lbl_TitleLocalBrwseDialg;
        private PictureBox pic_Resize;
        private PictureBox picClose;
        private ImageList imageList1;

        #endregion

        private CustomButton btnClose;
        private CustomButton btnOK;
        private System.Windows.Forms.FlowLayoutPanel fpnlConnecting;
        private System.Windows.Forms.Label lblConnecting;
        private System.Windows.Forms.PictureBox pictConnectingDots;
        private System.Windows.Forms.ToolTip tooltipLocalBkp;
    }
}
