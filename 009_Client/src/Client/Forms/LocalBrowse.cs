using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;
using System.Resources;

using Backup;

namespace Client.Forms
{
    public partial class LocalBrowse : Form
    {
        # region API

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        #endregion

        # region API's for retrieving Windows file system directory

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern uint GetWindowsDirectory(
            System.Text.StringBuilder lpBuffer,
            uint uSize);

        [DllImport("shell32.dll")]
        static extern bool SHGetSpecialFolderPath(
            IntPtr hwndOwner,
            [Out] System.Text.StringBuilder lpszPath,
            int nFolder,
            bool fCreate);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        private const int CSIDL_MYVIDEO = 0x000e;        // "My Video" folder


        #endregion

        #region Class_Variables
        private delegate void delRefreshTree();
        private TreeView.Controls.Tree.TreeViewAdv _treeView_LocalBrwoseFolder;
        public string strSelectedPath = "";
        private string sTreetype = "";
        private Client.TreeViews.TreeViewControl_Old TVControl;
        private string sWindowType = "";
        Client.Utility.FolderBrowserModel m_FBModel;
        private List<string> EnumCriticalDatasetTmp;
        private List<string> EnumBksetFilesTmpCont;
        private List<string> EnumShorcutLinks;
        private bool m_IsRestore = false;
        private const int cGrip = 8;
        private const int cCaption = 25;
        private string IBWINSERVERINI = "";
        private string IBWINIDRIVEINI = "";
        private string ELMERAIDRIVE = "";
        private string IBCOMMON = "";
        private ResourceManager resourceManager = Backup.Properties.Resources.ResourceManager;
        private string _backuppath = "/";
        #endregion
        public LocalBrowse(string treetype, string filter)
        {
            InitializeComponent();
            this.Icon = Backup.Properties.Resources.form_icon;

            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");

            sTreetype = treetype;

            // chkDontPromptAgain is moved onto lbl_Permission's spot; the handlers show one and
            // hide the other, so only one uses that space at a time.
            this.chkDontPromptAgain.Location = lbl_Permission.Location;

            Client.Utility.GlobalOperation objUtil = new Client.Utility.GlobalOperation();
            this.objUtil = new IDComponent.Utility.Util(objUtil.sLogPath, objUtil.sEXEPath);

            this.FormBorderStyle = FormBorderStyle.None;
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);


            // The columns are removed from the highest index down. After index 2 goes, taking
            // index 1 twice removes the original columns 1 and 3, leaving only the name column at
            // index 0.
            this.TreeView_Local.m_treeViewAdv.Columns.RemoveAt(2);
            this.TreeView_Local.m_treeViewAdv.Columns.RemoveAt(1);
            this.TreeView_Local.m_treeViewAdv.Columns.RemoveAt(1);


            this.TreeView_Local.m_treeViewAdv.Columns[0].Width = 600;

            _treeView_LocalBrwoseFolder = TreeView_Local.m_treeViewAdv;
            // Removing NodeControls[0] drops the first node control on the tree; which control
            // sits there depends on TreeControl.
            this.TreeView_Local.m_treeViewAdv.NodeControls.RemoveAt(0);

            this._treeView_LocalBrwoseFolder.MouseClick += new System.Windows.Forms.MouseEventHandler(this._treeView_MouseClick1);
            this._treeView_LocalBrwoseFolder.Expanded += new EventHandler<TreeView.Controls.Tree.TreeViewAdvEventArgs>(this._treeView_Expanded);
            this._treeView_LocalBrwoseFolder.MouseDown += new MouseEventHandler(this._treeView_MouseDown);
            this._treeView_LocalBrwoseFolder.NodeCheck += new EventHandler<TreeView.Controls.Tree.TreeNodeAdvMouseEventArgs>(this.NodeCheck);

            EnumCriticalDatasetTmp = new List<string>();
            EnumShorcutLinks = new List<string>();

            RerenderWindow();
        }
        /// <summary>
        /// Re-applies localized text. The window type is set again because SetWindowType writes
        /// mode-specific text that RenderControls would otherwise overwrite.
        /// </summary>
        public void RerenderWindow()
        {
            UserControls.Utility.LocalizationUtility.RenderControls(this);
            UserControls.Utility.LocalizationUtility.RenderControls(this.Menu_LocalBrowse);
            this.TreeView_Local.m_treeViewAdv.Columns[0].Header = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_NAME");
            if (!string.IsNullOrEmpty(this.sWindowType))
                this.SetWindowType(this.sWindowType);
        }
        private void _treeView_MouseClick1(object sender, MouseEventArgs e)
        {
            try
            {
                TreeView.Controls.Tree.TreeViewAdv tv = sender as TreeView.Controls.Tree.TreeViewAdv;

                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    tv.GetNodeControlInfoAt(e.Location);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse._treeView_MouseClick1: " + ex.Message);
            }
        }
        /// <summary>
        /// When a node expands, its children's check states are rebuilt from TVControl's backup
        /// sets. A checked parent checks every child. Otherwise a child is checked when its path is
        /// in EnumBkupSet or EnumBkupSetTmp, and indeterminate when a listed path lies below it. A
        /// change is applied only under "My Local" or under a parent that is not unchecked.
        /// </summary>
        private void _treeView_Expanded(object sender, TreeView.Controls.Tree.TreeViewAdvEventArgs e)
        {
            try
            {
                Client.TreeViews.BaseItem b = (Client.TreeViews.BaseItem)e.Node.Tag;

                if (b == null) return;

                if (b.IsChecked == CheckState.Checked)
                {
                    for (int i = 0; i < e.Node.Children.Count; i++)
                    {
                        ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked =
                            CheckState.Checked;
                    }
                }
                else if (b.IsChecked == CheckState.Unchecked ||
                    b.IsChecked == CheckState.Indeterminate)
                {
                    for (int i = 0; i < e.Node.Children.Count; i++)
                    {
                        Client.TreeViews.BaseItem bi = ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag);

                        if (TVControl != null)
                        {
                            if ((TVControl.EnumBkupSet.Contains(bi.ItemPath) ||
                                TVControl.EnumBkupSetTmp.Contains(bi.ItemPath)))
                            {
                                // A child found in the sets is checked only when its parent allows
                                // it. It is always removed from EnumBkupSetTmp, so a pending entry
                                // is used by one expansion only.
                                if (bi.Parent.IsChecked != CheckState.Unchecked ||
                                        bi.Parent.ToString() == "My Local")
                                {
                                    ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                    TVControl.ParentCheck(e.Node.Children[i]);
                                    if (!TVControl.EnumBkupSet.Contains(bi.ItemPath))
                                        TVControl.EnumBkupSet.Add(bi.ItemPath);
                                }
                                TVControl.EnumBkupSetTmp.Remove(bi.ItemPath);
                            }
                            else
                            {
                                // A one-character node name is a drive letter, so "C" is matched
                                // as "C:\"; longer names get a trailing backslash.
                                string tmp1;
                                if (bi.ToString().Length > 1)
                                    tmp1 = bi.ToString() + "\\";
                                else
                                    tmp1 = bi.ToString() + ":\\";

                                foreach (string str in TVControl.EnumBkupSet)
                                {
                                    // IndexOf is a substring test, not a prefix test, so "C:\"
                                    // also matches a stored path holding "C:\" anywhere in it. The
                                    // exact-match check after it can raise the state from
                                    // indeterminate to checked.
                                    if (str.IndexOf(tmp1) >= 0)
                                    {
                                        if (bi.Parent.ToString() == "My Local")
                                        {
                                            ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                        }
                                        else if (bi.Parent.ToString() != "My Local" &&
                                        bi.Parent.IsChecked != CheckState.Unchecked)
                                        {
                                            ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                        }
                                    }
                                    if (str == tmp1)
                                    {
                                        if (bi.Parent.ToString() == "My Local")
                                        {
                                            ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                        }
                                        else if (bi.Parent.ToString() != "My Local" &&
                                        bi.Parent.IsChecked != CheckState.Unchecked)
                                        {
                                            ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                        }
                                    }
                                }

                                foreach (string tmpstr in TVControl.EnumBkupSetTmp)
                                {
                                    if (tmpstr == tmp1)
                                    {
                                        if (bi.Parent.ToString() == "My Local")
                                        {
                                            ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                        }
                                        else if (bi.Parent.ToString() != "My Local" &&
                                        bi.Parent.IsChecked != CheckState.Unchecked)
                                        {
                                            ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                        }
                                    }
                                    else if (tmpstr.IndexOf(tmp1) >= 0)
                                    {
                                        // A pending entry below this child sets the indeterminate
                                        // state only when the child is not already checked, so an
                                        // exact match from either set is kept.
                                        if (((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked != CheckState.Checked)
                                        {
                                            if (bi.Parent.ToString() == "My Local")
                                            {
                                                ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                            else if (bi.Parent.ToString() != "My Local" &&
                                            bi.Parent.IsChecked != CheckState.Unchecked)
                                            {
                                                ((Client.TreeViews.BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse._treeView_Expanded: " + ex.Message);
            }
        }

        /// <summary>
        /// Every press first clears the permission message and, in restore mode, brings back the
        /// checkbox. With no selected node strSelectedPath is cleared.
        /// </summary>
        private void _treeView_MouseDown(object sender, MouseEventArgs e)
        {
            TreeView.Controls.Tree.TreeViewAdv tv = sender as TreeView.Controls.Tree.TreeViewAdv;
            try
            {
                this.lbl_Permission.Hide();
                if (m_IsRestore)
                {
                    this.chkDontPromptAgain.Show();
                }
                if (tv.SelectedNode == null)
                {
                    strSelectedPath = "";
                    return;
                }

                // Left-clicking a root node ("My Local" or "My Account") clears the selection and
                // shows a message, because a root cannot be chosen as a folder. A right click
                // still stores it as strSelectedPath.
                if (tv.SelectedNode.ToString().Trim() == "My Local" || tv.SelectedNode.ToString().Trim() == "My Account")
                {
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        this.lbl_Permission.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ROOT_CANT_SEL");
                        this.lbl_Permission.Show();
                        this.chkDontPromptAgain.Hide();
                        strSelectedPath = "";
                        return;
                    }
                }
                strSelectedPath = tv.SelectedNode.ToString();

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse._treeView_MouseDown: " + ex.Message);
            }
        }

        private void NodeCheck(object sender, TreeView.Controls.Tree.TreeNodeAdvMouseEventArgs e)
        {
            try
            {
                this.Refresh();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse.NodeCheck: " + ex.Message);
            }
        }

        /// <summary>
        /// Matches nodes under the Desktop or Documents folders, then clears checks on the fixed
        /// node Root.Children[0].Children[2]; a tree with fewer nodes throws, and the catch only
        /// traces it.
        /// </summary>
        private void NodeMouseClick(object sender, TreeView.Controls.Tree.TreeNodeAdvMouseEventArgs e)
        {
            try
            {
                string strDesktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                if (e.Node.ToString().Contains(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)) ||
                    e.Node.ToString().Contains(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
                {
                    string tmp = _treeView_LocalBrwoseFolder.Root.Children[0].Children[2].ToString();
                    TreeView.Controls.Tree.TreeNodeAdv node = _treeView_LocalBrwoseFolder.Root.Children[0].Children[2];
                    Client.TreeViews.BaseItem bi = (Client.TreeViews.BaseItem)node.Tag;
                    this.TVControl.UncheckColTree(node);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse.NodeMouseClick: " + ex.Message);
            }
        }

        /// <summary>
        /// The bounds are shrunk by the pen width rounded up, so a 1-pixel pen turns (0,0,100,50)
        /// into (1,1,98,48) and the border stays inside Bounds. Each corner is an arc whose box is
        /// CornerRadius wide, so the radius drawn is half of CornerRadius.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
                //Set up the path to draw the rounded rectangle
                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                //Fill Rounded Rectangle
                gfx.FillPath(new SolidBrush(FillColor), gfxPath);

                //Draw Border
                gfx.DrawPath(DrawPen, gfxPath);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse.DrawRoundedRectangle: " + ex.Message);
            }
        }

        /// <summary>
        /// Paints the light background, a 1-pixel outer border and a 4-pixel band at y = 60. The
        /// rectangle for the outer border starts at -1 and is one pixel larger than the form, so
        /// after DrawRoundedRectangle shrinks it by the pen width its edge falls on the form's
        /// edge.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath, Client.Utility.UserDetails.GetUserDetailsObj().sEXEPath);


            try
            {
                Rectangle rectangle = new Rectangle(0, 0, this.ClientRectangle.Width, (this.ClientRectangle.Height));

                Rectangle rectBoundWithoutDepth = new Rectangle(0, (this.Height - 1), this.Width, 1);
                Rectangle rectBoundWithoutDepth1 = new Rectangle(0, 0, 1, this.Height);
                Rectangle rectBoundWithoutDepth2 = new Rectangle(0, 0, this.Width, 1);
                Rectangle rectBoundWithoutDepth3 = new Rectangle(this.Width - 1, 0, 1, this.Height);

                if (rectangle.Width > 0 && rectangle.Height > 0)
                {
                    SolidBrush brush1 = new SolidBrush(System.Drawing.Color.FromArgb(251, 253, 254));
                    e.Graphics.FillRectangle(brush1, rectangle);
                }

                Graphics dc = e.Graphics;
                Rectangle r = new System.Drawing.Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                Pen p = new Pen(System.Drawing.Color.FromArgb(120, 150, 166));
                DrawRoundedRectangle(dc, r, 1, p, System.Drawing.Color.Transparent);
                r = new System.Drawing.Rectangle(-1, 60, (this.Width + 1), 4);
                p = new Pen(System.Drawing.Color.FromArgb(146, 192, 222));
                DrawRoundedRectangle(dc, r, 1, p, System.Drawing.Color.FromArgb(146, 192, 222));
                p.Dispose();
            }
            catch (Exception ee)
            {
                objUtil.Write_Trace("Error in LocalBrowse.OnPaintBackground: " + ee.Message);
            }
        }

        private void btnClose_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void btnClose_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Releasing capture and sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat the
        /// press as a click on a title bar, so dragging the client area moves the borderless form.
        /// </summary>
        private void LocalBrowse_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                //Move the form on mouse down
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse.LocalBrowse_MouseDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when the drive named by the first character of strSelectedPath is
        /// ready and the folder passes the write-access check. An empty selection returns false at
        /// once. For a one-character selection it appends ":\" to strSelectedPath as a side effect,
        /// so "D" becomes "D:\".
        /// </summary>
        public bool CheckForPermission()
        {
            Client.Utility.GlobalOperation UI = new Client.Utility.GlobalOperation();

            this.objUtil = new IDComponent.Utility.Util(UI.sLogPath, UI.sEXEPath);
            bool bFlag = false;
            string driveName = "";
            try
            {
                if (strSelectedPath.Length > 1)
                    driveName = strSelectedPath.Substring(0, 1);
                else if (strSelectedPath.Length == 1)
                {
                    driveName = strSelectedPath;
                    strSelectedPath = strSelectedPath + ":\\";
                }
                else
                {
                    return false;
                }
                // DriveInfo takes just the letter; a first character that is not a valid drive
                // letter throws ArgumentException, which the catch turns into false.
                System.IO.DriveInfo di = new System.IO.DriveInfo(driveName);

                bFlag = di.IsReady;
                if (bFlag)
                    bFlag = objUtil.ChkforWriteAccess_Folder(strSelectedPath);
                return bFlag;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse.CheckForPermission: " + ex.Message);
                return false;
            }
        }

        private void mnu_LocalRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshTree();
        }

        /// <summary>
        /// Selects the first root child so the refresh below works from the top; if there is none
        /// the selection is left as it was.
        /// </summary>
        public void RefreshAll()
        {
            try
            {
                this.TreeView_Local.m_treeViewAdv.SelectedNode = this.TreeView_Local.m_treeViewAdv.Root.Children[0];
            }
            catch { }
            RefreshTree();
        }
        private void RefreshTree()
        {
            Client.Utility.GlobalOperation UI = new Client.Utility.GlobalOperation();
            this.objUtil = new IDComponent.Utility.Util(UI.sLogPath, UI.sEXEPath);

            try
            {
                RefreshRestoreDest(this.TreeView_Local.m_treeViewAdv);
            }
            catch (Exception ree)
            {
                objUtil.Write_Trace("Error in LocalBrowse.mnu_LocalRefresh_Click: " + ree.Message);
            }
        }

        /// <summary>
        /// Rebuilds the children of the selected node. When called off the UI thread it re-invokes
        /// itself on the tree's thread, because the tree control may only be changed there.
        /// </summary>
        public void RefreshRestoreDest(TreeView.Controls.Tree.TreeViewAdv treeView)
        {
            try
            {
                if ((treeView != null) && (treeView.InvokeRequired))
                {
                    treeView.Invoke((System.Threading.ThreadStart)delegate()
                    {
                        RefreshRestoreDest(treeView);
                    });
                }
                else
                {
                    TreeView.Controls.Tree.TreeViewAdv local_retr_treeView_Local = treeView;

                    // Nothing happens without a selection, for a top-level node whose Parent is
                    // null, or before LocalBrowse_Shown has created m_FBModel.
                    if (local_retr_treeView_Local == null || local_retr_treeView_Local.SelectedNode == null ||
                        local_retr_treeView_Local.SelectedNode.Parent == null || m_FBModel == null)
                        return;

                    treeView.Cursor = Cursors.WaitCursor;

                    if (local_retr_treeView_Local.SelectedNode.Parent == null ||
                        local_retr_treeView_Local.SelectedNode.ToString() == "My Local")
                        local_retr_treeView_Local.SelectedNode.Collapse();

                    string tmp1 = local_retr_treeView_Local.SelectedNode.ToString();
                    List<string> EnumTmp = new List<string>();
                    // Refreshing "My Local" clears the whole folder cache. Any other node only
                    // drops cache keys under its own path prefix, then its own key.
                    if (tmp1 == "My Local")
                    {
                        this.m_FBModel._cache.Clear();
                    }
                    else
                    {
                        // Cache keys are full paths, so a drive node "C" is matched as "C:\" and a
                        // folder gets a trailing backslash. This keeps "C:\Data" from also
                        // clearing a sibling such as "C:\Data2".
                        if (tmp1.Length == 1)
                        {
                            tmp1 = tmp1 + ":\\";
                        }
                        else
                        {
                            if (!local_retr_treeView_Local.SelectedNode.IsLeaf)
                                tmp1 = tmp1 + "\\";
                        }
                        foreach (string key in m_FBModel._cache.Keys)
                        {
                            if (key.StartsWith(tmp1))
                            {
                                EnumTmp.Add(key);
                            }
                        }

                        // Keys are gathered first and removed in a second loop, because removing
                        // entries from a dictionary while enumerating its Keys throws
                        // InvalidOperationException.
                        foreach (string key in EnumTmp)
                        {
                            m_FBModel._cache.Remove(key);
                        }

                        if (m_FBModel._cache.ContainsKey(local_retr_treeView_Local.SelectedNode.ToString()))
                        {
                            m_FBModel._cache.Remove(local_retr_treeView_Local.SelectedNode.ToString());
                        }
                    }

                    local_retr_treeView_Local.ReadChilds(local_retr_treeView_Local.SelectedNode, true);
                    local_retr_treeView_Local.Refresh();
                    if (local_retr_treeView_Local.SelectedNode.ToString() == "My Local")
                    {
                        local_retr_treeView_Local.SelectedNode.Expand();
                    }

                    // Collapsing and then expanding makes the tree redraw the children that
                    // ReadChilds has just reloaded.
                    local_retr_treeView_Local.SelectedNode.Collapse();
                    local_retr_treeView_Local.SelectedNode.Expand();
                }
            }
            catch (Exception re)
            {
                objUtil.Write_Trace("Error in LocalBrowse.RefreshRestoreDest: " + re.Message);
            }
            finally
            {
                // If treeView is null this line throws NullReferenceException from inside finally,
                // and nothing in this method catches it.
                treeView.Cursor = Cursors.Arrow;
            }
        }

        private void btnClose_MouseHover(object sender, EventArgs e)
        {

        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closing from the image leaves the restore destination text box alone, unlike the Close
        /// button.
        /// </summary>
        private void pic_Close_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Hide();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse.pic_Close_MouseUp: " + ex.Message);
            }
        }

        private void chkRestoreDest_Click(object sender, EventArgs e)
        {
            try
            {
                objUtil = new IDComponent.Utility.Util(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath,
                Client.Utility.UserDetails.GetUserDetailsObj().sEXEPath);

                if (chkDontPromptAgain.Checked)
                {
                    // When the box is ticked "RESTORELOC" is stored as "0", and "1" otherwise. The
                    // main window then re-reads it through ShowHideRestoreLoc.
                    this.objUtil.WriteUserProfile(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath + IBCOMMON + "\\", (IBWINIDRIVEINI), (ELMERAIDRIVE), "RESTORELOC", "0");
                }
                else
                {
                    this.objUtil.WriteUserProfile(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath + IBCOMMON + "\\", (IBWINIDRIVEINI), (ELMERAIDRIVE), "RESTORELOC", "1");
                }
                Main_UI UI = (Main_UI)Application.OpenForms["Main_UI"];
                UI.ShowHideRestoreLoc();
            }
            catch (Exception ree)
            {
                objUtil.Write_Trace("Error in LocalBrowse.chkRestoreDest_Click: " + ree.Message);
            }
        }

        private void mnu_txtBoxCreateDir_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                Main_UI uiobj = (Main_UI)Application.OpenForms["Main_UI"];
                // Main_UI handles the key press and creates the folder under the selected node;
                // the tree is reloaded only when it reports success.
                bool bStatus = uiobj.CreateLocalDirectory(e, this._treeView_LocalBrwoseFolder, this.mnu_txtBoxCreateDir.Text, this.Menu_LocalBrowse);
                if (bStatus == true)
                {
                    this.RefreshRestoreDest(_treeView_LocalBrwoseFolder);
                }
            }
            catch (Exception ree)
            {
                objUtil.Write_Trace("Error in LocalBrowse.chkRestoreDest_Click: " + ree.Message);
            }
        }

        private void mnu_CreateDir_MouseHover(object sender, EventArgs e)
        {
            try
            {
                this.mnu_txtBoxCreateDir.Text = "";
            }
            catch { }
        }

        /// <summary>
        /// The menu is cancelled when there is no selection or the selection is a top-level node.
        /// Create Folder is disabled for "My Local" and for files, and hidden for the remote
        /// browser.
        /// </summary>
        private void Menu_LocalBrowse_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Client.TreeViews.BaseItem bItem = null;
            try
            {

                TreeView.Controls.Tree.TreeViewAdv local_retr_treeView_Local = this.TreeView_Local.m_treeViewAdv;
                if (local_retr_treeView_Local == null || local_retr_treeView_Local.SelectedNode == null ||
                    local_retr_treeView_Local.SelectedNode.Parent == null)
                {
                    e.Cancel = true;
                    return;
                }

                bItem = (Client.TreeViews.BaseItem)local_retr_treeView_Local.SelectedNode.Tag;
                if (bItem != null)
                {

                    if (bItem.ItemPath == "My Local" || bItem.IsFile)
                    {
                        mnu_CreateDir.Enabled = false;
                    }
                    else
                    {
                        mnu_CreateDir.Enabled = true;
                    }
                }

                if (sTreetype == "RemoteBrowser")
                {
                    mnu_CreateDir.Visible = false;
                }
            }
            catch { }

        }

        public string BackupPath
        {
            get { return _backuppath; }
        }

        public bool IsNeedRefresh { get; set; }

        /// <summary>
        /// Sets the dialog text by mode. The comparison ignores case and surrounding spaces; an
        /// unknown mode is stored but changes nothing. "restore" sets m_IsRestore and resets the
        /// checkbox, "browse" clears m_IsRestore, and "backup" leaves m_IsRestore as it was.
        /// </summary>
        public void SetWindowType(string windowtype)
        {
            sWindowType = windowtype;
            string selectinfo = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_SELECT");
            if (string.IsNullOrEmpty(selectinfo))
            {
                selectinfo = "Select";
            }

            if (windowtype.ToLowerInvariant().Trim() == "restore")
            {
                this.lbl_Permission.Hide();
                m_IsRestore = true;
                btnSelect.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_RESTORE");
                chkDontPromptAgain.CheckState = CheckState.Unchecked;
                this.chkDontPromptAgain.Show();
                lblWheretoRst.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_WHERE_RESTORE");
                this.Update();
            }
            else if (windowtype.ToLowerInvariant().Trim() == "backup")
            {
                this.lbl_Permission.Hide();
                btnSelect.Text = selectinfo;
                lblWheretoRst.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_WHERE_BACKUP");
                this.Update();
            }
            else if (windowtype.ToLowerInvariant().Trim() == "browse")
            {
                m_IsRestore = false;
                btnSelect.Text = selectinfo;
                this.chkDontPromptAgain.Hide();
                this.Update();
            }
        }

        /// <summary>
        /// The form has no border, so WM_NCHITTEST (0x84) is answered here. An 8-pixel band on each
        /// edge reports the matching sizing hit-test code, which makes the edges and corners
        /// draggable for resizing. Corners are tested before edges so that a corner gets its
        /// diagonal code.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (m.Msg == 0x84)
                {
                    // LParam holds the screen cursor position, x in the low 16 bits and y in the
                    // high 16 bits. The y shift keeps the sign, and x is cast to short so a
                    // negative x on a monitor left of the primary one stays negative.
                    Point pos = new Point((short)(m.LParam.ToInt32() & 0xffff), m.LParam.ToInt32() >> 16);
                    pos = this.PointToClient(pos);
                    if (pos.X >= this.ClientSize.Width - cGrip)
                    {
                        if (pos.Y >= this.ClientSize.Height - cGrip)
                        {
                            m.Result = (System.IntPtr)17; return;
                        }
                    }
                    if (pos.X >= this.ClientSize.Width - cGrip)
                    {
                        if (pos.Y <= cGrip)
                        {
                            m.Result = (System.IntPtr)14; return;
                        }
                    }
                    if (pos.X <= cGrip)
                    {
                        if (pos.Y <= cGrip)
                        {
                            m.Result = (System.IntPtr)13; return;
                        }
                    }
                    if (pos.X <= cGrip)
                    {
                        if (pos.Y >= this.ClientSize.Height - cGrip)
                        {
                            m.Result = (System.IntPtr)16; return;
                        }
                    }
                    if (pos.X >= this.ClientSize.Width - cGrip)
                    {
                        m.Result = (System.IntPtr)11; return;
                    }
                    if (pos.X <= cGrip)
                    {
                        m.Result = (System.IntPtr)10; return;
                    }
                    if (pos.Y <= cGrip)
                    {
                        m.Result = (System.IntPtr)12; return;
                    }
                    if (pos.Y >= this.ClientSize.Height - cGrip)
                    {
                        m.Result = (System.IntPtr)15; return;
                    }
                }
                // Any point not caught by the edge bands is handled by the base class as usual.
                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("Local Browse WndProc: " + ex.Message);
            }
        }

        private void LocalBrowse_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                this._treeView_LocalBrwoseFolder.Invalidate(true);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("LocalBrowse_ResizeEnd: " + ex.Message);
            }
        }

        /// <summary>
        /// Each time the form becomes visible in application mode 4, the remote path label is shown
        /// only for the remote browser with encryption on, and the tree is refreshed on a new
        /// thread. The label text is set in every such case.
        /// </summary>
        private void LocalBrowse_VisibleChanged(object sender, EventArgs e)
        {
            try
            {

                if (this.Visible)
                {
                    if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
                    {
                        if (this.sTreetype.ToLowerInvariant() == "remotebrowser" && IsEncryptionEnabled())
                            this.lbl_RemotePath.Visible = true;
                        else
                            this.lbl_RemotePath.Visible = false;
                        this.lbl_RemotePath.Text = "Path: " + GetRsyncPath();

                        if (this.m_FBModel != null)
                        {
                            // RefreshRemoteBrowserTree at once moves its work to Main_UI's UI
                            // thread, so this thread does not touch the tree itself.
                            System.Threading.Thread _RunScanThread = new System.Threading.Thread(RefreshRemoteBrowserTree);
                            _RunScanThread.Start();
                        }

                    }
                    else
                    {
                        this.lbl_RemotePath.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("LocalBrowse_VisibleChanged: " + ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private delegate void Refreshdelegate();
        /// <summary>
        /// Runs on Main_UI's thread. When Main_UI is not open, UI is null and the first line
        /// throws. The root is selected before Main_UI reloads the tree.
        /// </summary>
        public void RefreshRemoteBrowserTree()
        {
            Main_UI UI = (Main_UI)Application.OpenForms["Main_UI"];
            if (UI.InvokeRequired)
            {
                UI.Invoke(new Refreshdelegate(this.RefreshRemoteBrowserTree));
                return;
            }
            bCurrentFlag = IsEncryptionEnabled();

            // Children[0] throws ArgumentOutOfRangeException when the root has no children, so
            // this null test does not guard an empty tree.
            if (this._treeView_LocalBrwoseFolder.Root.Children[0] != null)
            {
                this._treeView_LocalBrwoseFolder.SelectedNode = this._treeView_LocalBrwoseFolder.Root.Children[0];
                UI.RefreshTree(_treeView_LocalBrwoseFolder);
            }
            bPreviousFlag = bCurrentFlag;
        }
        /// <summary>
        /// Encryption on gives "/Encrypted_Data/", off gives "", and a failure gives "/".
        /// </summary>
        private string GetRsyncPath()
        {
            try
            {
                if (IsEncryptionEnabled())
                    return "/Encrypted_Data/";
                else
                    return "";
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("GetRsyncPath: " + ex.Message);
                return "/";
            }
        }
        private bool bPreviousFlag = false;
        private bool bCurrentFlag = false;
        private bool IsLoaded = false;
        private bool isRestoreDirPerDenied = false;
        /// <summary>
        /// IsLoaded makes this run once, so later loads keep the encryption flags set by refreshes.
        /// </summary>
        private void LocalBrowse_Load(object sender, EventArgs e)
        {
            try
            {
                if (IsEncryptionEnabled() && !IsLoaded)
                {
                    this.bCurrentFlag = true;
                    this.bPreviousFlag = true;
                    IsLoaded = true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("LocalBrowse_Load: " + ex.Message);
            }
        }
        /// <summary>
        /// True only for an rsync user whose per-user profile holds ENCON equal to "1". A missing
        /// or other value, or any failure, gives false.
        /// </summary>
        private bool IsEncryptionEnabled()
        {
            string sFilterType = string.Empty;
            try
            {
                if (!Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    return false;
                Client.Utility.GlobalOperation UI = new Client.Utility.GlobalOperation();
                objUtil.ReadUserProfile(UI.sLogPath + IBCOMMON + "\\" + UI.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref sFilterType);
                if (!string.IsNullOrEmpty(sFilterType))
                {
                    if (sFilterType == "1")
                        return true;
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("IsEncryptionEnabled: " + ex.Message);
                return false;
            }
        }
        private void LocalBrowse_Validated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The folder model is created once, on first show, and wrapped in a sorted model. Until
        /// then the refresh methods do nothing, since they return early while m_FBModel is null.
        /// </summary>
        private void LocalBrowse_Shown(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (this.m_FBModel == null)
                {
                    this.m_FBModel = new Client.Utility.FolderBrowserModel(this.sTreetype);
                    // The list reference is shared, not copied, so a later SetShorcutLinks call
                    // does not reach an existing model.
                    this.m_FBModel.EnumMyFilesSet = this.EnumShorcutLinks;
                    _treeView_LocalBrwoseFolder.Model =
                        new TreeView.Controls.Tree.SortedTreeModel(m_FBModel);
                }
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("LocalBrowse_Shown: " + ex.Message);
            }
        }
        public void RemoteBrowserRefresh()
        {
            try
            {
                this._treeView_LocalBrwoseFolder.SelectedNode = this._treeView_LocalBrwoseFolder.Root.Children[0];
                RefreshRestoreDest(this._treeView_LocalBrwoseFolder);
            }
            catch { }
        }
        public void SetShorcutLinks(List<string> lstShorcutlinks)
        {
            try
            {
                this.EnumShorcutLinks = lstShorcutlinks;

            }
            catch { }
        }
        #region Class_Events

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Main_UI UI = (Main_UI)Application.OpenForms["Main_UI"];
                if (UI != null)
                {
                    // A bare drive letter becomes a root path, so "C" becomes "C:\". The main
                    // window's text box is only filled when it is empty and the last permission
                    // check did not fail.
                    if (strSelectedPath.Trim().Length == 1)
                        strSelectedPath = strSelectedPath + ":\\";
                    if (UI.txtbox_RestoreDestination.Text == string.Empty && !isRestoreDirPerDenied)
                        UI.txtbox_RestoreDestination.Text = strSelectedPath;
                }
                this.DialogResult = DialogResult.Cancel;
                this.Hide();
            }
            catch { }
        }
        /// <summary>
        /// Performs the Select button action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            this.objUtil = new IDComponent.Utility.Util(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath,
                Client.Utility.UserDetails.GetUserDetailsObj().sEXEPath);

            try
            {
                // Restore and browse modes treat strSelectedPath as a local drive path and check
                // drive readiness and write access; every other window type takes the remote-path
                // branch below.
                if (sWindowType.ToLowerInvariant().Trim() == "restore" || sWindowType.ToLowerInvariant().Trim() == "browse")
                {
                    if (strSelectedPath != "")
                    {
                        // CheckForPermission may append ":\" to a one-letter drive, so
                        // strSelectedPath can already be in full form when it is copied below.
                        if (!this.CheckForPermission())
                        {
                            // This flag stops btnCancel_Click from copying a denied path into the
                            // main window's restore destination text box.
                            this.isRestoreDirPerDenied = true;
                            this.lbl_Permission.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_WRITE_PER_DEN");
                            this.lbl_Permission.Show();
                            this.chkDontPromptAgain.Hide();
                            return;
                        }
                        else
                        {
                            this.isRestoreDirPerDenied = false;
                        }
                        Main_UI UI = (Main_UI)Application.OpenForms["Main_UI"];
                        if (UI != null)
                        {
                            if (strSelectedPath.Length == 1)
                                strSelectedPath = strSelectedPath + ":\\";
                            UI.txtbox_RestoreDestination.Text = strSelectedPath;
                        }

                        // UI is used here even when the null check above failed; a missing Main_UI
                        // throws, and the catch only traces it, so the dialog stays open.
                        objUtil.WriteFile(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath + IBCOMMON + "\\",
                   "RestoreDestination.txt", UI.txtbox_RestoreDestination.Text, System.Text.Encoding.Unicode);
                    }
                    else
                    {
                        lbl_Permission.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SEL_RESTORE_LOC");
                        this.chkDontPromptAgain.Hide();
                        lbl_Permission.Show();
                        return;
                    }

                }
                else
                {
                    if (strSelectedPath != "")
                    {
                        // The "My Account" root, with any leading or trailing slashes, counts as
                        // no selection; the method returns without a message and without closing.
                        if (strSelectedPath.Trim(new Char[] { '\\' }).Trim(new Char[] { '/' }) == "My Account")
                        {
                            strSelectedPath = "";
                            return;
                        }
                        // A path whose lower-cased text starts with "backup_nightly" is rejected
                        // and strSelectedPath is cleared, so the user must pick again.
                        if (strSelectedPath.ToLowerInvariant().IndexOf("backup_nightly", 0) == 0)
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SNAPSHOT_SELECTION"), "", UserControls.MessageBoxFormButtons.OK);
                            strSelectedPath = "";
                            return;
                        }

                        if (!strSelectedPath.StartsWith("\\"))
                        {
                            strSelectedPath = "\\" + strSelectedPath;
                        }
                        if (!strSelectedPath.EndsWith("\\"))
                        {
                            strSelectedPath = strSelectedPath + "\\";
                        }

                        // The encrypted-folder test below runs on the converted path, so it looks
                        // for "Encrypted_Data/" with a forward slash after the leading slashes are
                        // trimmed.
                        strSelectedPath = IDComponent.Utility.Util.ConvertToUnixPath(strSelectedPath);
                        // For a user with bIsRsyncUser set but encryption off, a path under
                        // Encrypted_Data is refused and the dialog stays open; _backuppath keeps
                        // its previous value.
                        if (Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser && !IsEncryptionEnabled() && strSelectedPath.TrimStart(new char[] { '/' }).IndexOf("Encrypted_Data/") == 0)
                        {
                            UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ENC_FLD_SELECT"), "", UserControls.MessageBoxFormButtons.OK);
                            return;
                        }
                        _backuppath = strSelectedPath;
                    }
                    else
                    {
                        lbl_Permission.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SEL_BKP_LOC");
                        this.chkDontPromptAgain.Hide();
                        lbl_Permission.Show();
                        return;
                    }
                }
                // Yes, not OK, marks a confirmed selection; both close paths set Cancel. The form
                // is only hidden, so callers can still read strSelectedPath and BackupPath.
                DialogResult = DialogResult.Yes;
                this.Hide();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in LocalBrowse.btnSelect_Click: " + ex.Message);
            }

        }

        /// <summary>
        /// Holds one path string per application or user folder. Nothing in this form reads or
        /// writes it.
        /// </summary>
        public struct STRUCTAUTOFILELIST
        {
            public string sGetLotusNotes;
            public string sGetYahooPath;
            public string sGetMSNPath;
            public string sGetDesktopPath;
            public string sGetMyDocumentsPath;
            public string sGetMyMusicPath;
            public string sGetMyPicturesPath;
            public string sGetMyVideosPath;
            public string sGetMyFavouritesPath;
            public string sGetOutlkExpAddrBookPath;

            public string sGetMozillaPath;
            public string sGetAutoOutlkExpPath;
            public string sGetAutoMSOutlkPath;
        }
        public STRUCTAUTOFILELIST SimpAutoAppPath;
        private IDComponent.Utility.Util objUtil;

        #endregion
    }
}
