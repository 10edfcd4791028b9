/*
 * Turns clicks on the checkboxes of the local and remote folder trees into changes to the path
 * lists that TVControl shares: the backup sets for the local tree and the restore sets for the
 * remote tree. After each click the lists are rebuilt by walking the tree from its first top-level
 * item. The remote side also saves the restore set and redraws the restore list view. Size helpers
 * record folder and file sizes in FolderDataItems and Folderpaths, and sum sizes through Win32
 * file enumeration. Backup-set loading initializes the backup controls, records the machine's
 * drives and moves mapped-drive paths into a backup set of their own.
 */
using IDComponent;
using IDComponent.Utility;

namespace Client.Forms
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Management;
    using System.Threading;
    using System.Timers;
    using System.Web;
    using System.Windows.Forms;
    using AdvanceBackup;
    using Client.TreeViews;
    using Client.Utility;
    using Microsoft.CSharp.RuntimeBinder;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using TreeView.Controls.Tree;
    using UserControls;
    using Backup.Controls;

    public partial class Main_UI : Form
    {
        #region TreeView event

        #region Local treeview checked

        /// <summary>
        /// Handles a mouse press on either tree and only acts on a click in the IsChecked checkbox
        /// column. A tree whose Name is not "_treeViewRemote" edits EnumBkupSet and EnumBkupSetTmp,
        /// and the remote tree edits EnumRstSet and EnumRstSetTmp. Both branches trim the temporary
        /// list by hand, run TraverseColTreeForBkSetSmart to rebuild the final list from the check
        /// states, and then de-duplicate it.
        /// </summary>
        private void _treeView_MouseDown(object sender, MouseEventArgs e)
        {
            // A sender that is not a TreeViewAdv is traced and ignored, so the rest of the handler
            // can rely on temptree.
            var temptree = sender as TreeViewAdv;
            if (temptree == null)
            {
                Write_Trace("_treeView_MouseDown temptree Empty");
                return;
            }

            // After a cancelled load, the item of the selected node is forced back to Unchecked
            // and no list is touched, so a click made at that point leaves no selection behind.
            if (loadCancelled)
            {
                if (temptree.SelectedNode != null)
                {
                    BaseItem item = (BaseItem)temptree.SelectedNode.Tag;
                    if (item != null)
                        item.IsChecked = CheckState.Unchecked;
                }
               
                return;
            }
            

            // Errors from closing the disconnect form are swallowed, so they cannot stop the check
            // handling below.
            try
            {
                CloseDisconnectForm();
            }
            catch
            {
            }
            if (temptree.Name != "_treeViewRemote")
            {

                try
                { 
                    // s holds the text of the control under the mouse; it stays "" when there is
                    // none, and "" holds neither marker, so such a click returns below.
                    var s = "";
                    if (temptree._hotControl != null)
                        s = temptree._hotControl + "";
                    if (s != null)
                    {
                        // Only the checkbox column goes on. A click on the expand glyph refreshes
                        // the child checks of the hovered node, so newly shown children match
                        // their parent, and any other click ends here.
                        if (!s.Contains("NodeCheckBox (IsChecked)"))
                        {
                            if (s.Contains("NodePlusMinus"))
                            {
                                TVControl.RefreshColChildChecks(temptree._hotNode);
                            }
                            return;
                        }
                    }
                    else
                        return;

                    if (temptree.SelectedNode == null) return;

                    var item = (BaseItem)temptree.SelectedNode.Tag;

                    // When IDRIVEAPPLICATION is 2 or 3, a folder that has just been checked is
                    // compared with GetPortablePath() after a trailing backslash is added
                    // ("E:\App" becomes "E:\App\"). On a match the check is reverted and a message
                    // names the item.
                    if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2 ||
                        Client.Utility.UserDetails.IDRIVEAPPLICATION == 3)
                    {
                        if (!item.IsFile && item.IsChecked == CheckState.Checked)
                        {
                             
                            string sParent = item.ItemPath.EndsWith(@"\") ? item.ItemPath : item.ItemPath + @"\";
                            if (sParent == GetPortablePath())
                            {
                                item.IsChecked = CheckState.Unchecked;
                                MessageBoxForm.Show(Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_CANTSELECTNODE"), item.ToString()), "", MessageBoxFormButtons.OK);
                                return;
                            }
                        }
                    }
                    // The "My Local" top node cannot be checked: its check is reverted at once and
                    // nothing else changes.
                    if (temptree.SelectedNode.Tag.ToString() == "My Local" && item.IsChecked == CheckState.Checked)
                    {
                        item.IsChecked = CheckState.Unchecked;
                        return;
                    }
                    Refresh();

                    // When the clicked node is TVControl.nodeRefDrive and is now checked, it is
                    // expanded and collapsed once, so the tree runs its expand handling for it
                    // while it stays closed.
                    if (TVControl.nodeRefDrive != null && TVControl.nodeRefDrive.Tag != null && temptree.SelectedNode.Tag.ToString() == TVControl.nodeRefDrive.Tag.ToString())
                    {
                        if (item.IsChecked == CheckState.Checked)
                        {
                            TreeNodeAdv node = TVControl.nodeRefDrive;
                            node.Expand();
                            node.Collapse();
                        }
                    }

                    // On uncheck, the item's text plus a backslash is removed from EnumBkupSetTmp,
                    // then every entry that contains the item's text anywhere. Example: unchecking
                    // "C:\Data" removes both "C:\Data\" and "C:\Data\Sub\".
                    if (item.IsChecked == CheckState.Unchecked)
                    {
                        if (TVControl.EnumBkupSetTmp != null && TVControl.EnumBkupSetTmp.Count > 0)
                        {
                            if (TVControl.EnumBkupSetTmp.Contains(item + @"\"))
                            {
                                TVControl.EnumBkupSetTmp.Remove(item + @"\");
                            }
                            // The loop runs over a ToList copy, so removing entries from the live
                            // list does not break the enumeration.
                            foreach (string path in TVControl.EnumBkupSetTmp.ToList())
                            {
                                if (path.IndexOf(item.ToString()) >= 0)
                                {
                                    TVControl.EnumBkupSetTmp.Remove(path);
                                }
                            }
                        }
                    }
                    // Each non-empty EnumMyFilesSet entry that occurs inside the selected path is
                    // checked. On uncheck, nodeRefDrive is marked Indeterminate when the selected
                    // path starts with nodeRefDrive's text, so the node shows as partly selected.
                    for (int intcnt = 0; intcnt < TVControl.EnumMyFilesSet.Count; intcnt++)
                    {
                        string sCurrSelPath = item.ItemPath.ToString();
                        if (sCurrSelPath.Contains(TVControl.EnumMyFilesSet[intcnt]) && TVControl.EnumMyFilesSet[intcnt].Length > 0)
                        {
                            if (item.IsChecked == CheckState.Unchecked)
                            {
                                if (TVControl.nodeRefDrive != null && TVControl.nodeRefDrive.Tag != null)
                                {
                                    string nodepath = TVControl.nodeRefDrive + "";
                                    // The prefix test uses Substring, so a selected path shorter
                                    // than the node text throws, and the catch at the end of this
                                    // branch traces it.
                                    if (nodepath == sCurrSelPath.Substring(0, nodepath.Length))
                                    {
                                        ((BaseItem)TVControl.nodeRefDrive.Tag).IsChecked = CheckState.Indeterminate;
                                    }
                                }
                            }
                            else
                            {
                                (TVControl.EnumBkupSet.AsEnumerable()).Distinct().ToArray();
                            }
                        }
                    }
                    // An expanded folder has its visible children refreshed, so their checkboxes
                    // follow the new state of the folder.
                    if (!temptree.SelectedNode.IsLeaf && temptree.SelectedNode.IsExpanded)
                    {
                        if (TVControl != null && temptree.SelectedNode != null)
                        {
                            TVControl.RefreshColChildChecks(temptree.SelectedNode);
                        }
                    }
                    // A one-character node name is taken as a drive letter: "D" becomes "D:\",
                    // while "Docs" becomes "Docs\". Every node in EnumNodeRefPathSet whose text
                    // contains that string gets the same unchecked state, and its children are
                    // refreshed.
                    if (item.IsChecked == CheckState.Unchecked)
                    {
                        string srnode = "";
                        if (temptree.SelectedNode.ToString().Length > 1)
                            srnode = temptree.SelectedNode + @"\";
                        else
                            srnode = temptree.SelectedNode + @":\";
                         
                        if (TVControl.EnumNodeRefPathSet != null)
                        {
                            for (int i = 0; i < TVControl.EnumNodeRefPathSet.Count; i++)
                            {
                                if (TVControl.EnumNodeRefPathSet[i].ToString().Contains(srnode))
                                {
                                    ((BaseItem)TVControl.EnumNodeRefPathSet[i].Tag).IsChecked = item.IsChecked;
                                    TVControl.RefreshColChildChecks(TVControl.EnumNodeRefPathSet[i]);
                                }
                            }
                        }

                    }

                    TVControl.ParentCheck(temptree.SelectedNode);

                    // When both the item and its parent are checked, every temporary entry that
                    // contains the parent's text plus a backslash is removed, so nothing below the
                    // parent is left in EnumBkupSetTmp.
                    if (item.IsChecked == CheckState.Checked)
                    {
                        if (item.Parent.IsChecked == CheckState.Checked)
                        {
                            if (TVControl.EnumBkupSetTmp != null && TVControl.EnumBkupSetTmp.Count > 0)
                            {
                                foreach (string path in TVControl.EnumBkupSetTmp.ToList())
                                {
                                    if (path.IndexOf(item.Parent + @"\") >= 0)
                                    {
                                        TVControl.EnumBkupSetTmp.Remove(path);
                                    }
                                }
                            }
                        }
                    }

                    // The walk starts at the first child of the root's first child. If either is
                    // missing, the indexing throws and the catch below traces it.
                    TreeNodeAdv allnode = temptree.Root.Children[0].Children[0];


                    BaseItem itemnode = (BaseItem)allnode.Tag;
                    // Temporary entries that occur inside the item's path are dropped. Example:
                    // "C:\Data\" goes when the item is "C:\Data\Sub". Errors in this pass are
                    // swallowed.
                    try
                    {
                        foreach (String Pathset in TVControl.EnumBkupSetTmp.ToList())
                        {
                            if (item.ItemPath.IndexOf(Pathset) >= 0)
                            {
                                TVControl.EnumBkupSetTmp.Remove(Pathset);
                            }
                        }
                    }
                    catch { }

                    // EnumBkupSet is emptied so the traversal rebuilds it entirely from the
                    // current checks. EnumBkupSetTmp is passed by ref next to it so the traversal
                    // can change both lists.
                    if (TVControl.EnumBkupSet.Count > 0)
                    {
                        TVControl.EnumBkupSet.Clear();
                    }

                    TVControl.TraverseColTreeForBkSetSmart(allnode, temptree.SelectedNode, ref TVControl.EnumBkupSet, ref TVControl.EnumBkupSetTmp);
                    TVControl.ParentCheck(allnode);

                    // Duplicates from the traversal are removed. If nodeRefDrive's own path is
                    // then in the set, each EnumMyFilesSet path plus a backslash is taken out,
                    // because the whole node already stands for them.
                    TVControl.EnumBkupSet = TVControl.EnumBkupSet.Distinct().ToList();
                    if (TVControl.nodeRefDrive != null && TVControl.EnumBkupSet.Contains(TVControl.nodeRefDrive + ""))
                    {
                        foreach (string file in TVControl.EnumMyFilesSet)
                        {
                            if (TVControl.EnumBkupSet.Contains(file + @"\"))
                            {
                                TVControl.EnumBkupSet.Remove(file + @"\");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the local branch is traced and the click ends, which can
                    // leave the lists part-way updated.
                    Write_Trace("treeview mousedown:  " + ex.ToString());
                }
            }
            else
            {
                // The remote branch first hides the restore image, then applies the same
                // hot-control filter as the local branch.
                ShowHideVisualImg(false, "restore", false);
                string s = "";
                if (temptree._hotControl != null)
                    s = temptree._hotControl + "";
                if (s != null)
                {
                    if (!s.Contains("NodeCheckBox (IsChecked)"))
                    {
                        if (s.Contains("NodePlusMinus"))
                        {
                            TVControl.RefreshColChildChecks(temptree._hotNode);
                        }
                        return;
                    }
                }
                else
                    return;
                // The selection and the item are read from _treeView_Remote, not from temptree.
                if (_treeView_Remote.SelectedNode == null) return;
                var item = (BaseItem)_treeView_Remote.SelectedNode.Tag;

                // The "My Account", "My Device" and "My Trash" top nodes cannot stay checked; a
                // check on one of them is reverted and the click ends.
                if (_treeView_Remote.SelectedNode.Tag.ToString() == "My Account" || _treeView_Remote.SelectedNode.Tag.ToString() == "My Device" || _treeView_Remote.SelectedNode.Tag.ToString() == "My Trash")
                {
                    if (item.IsChecked == CheckState.Checked)
                    {
                        item.IsChecked = CheckState.Unchecked;
                        return;
                    }
                }
                // Restore paths use forward slashes and a leading slash. Folders end with a slash,
                // and files lose everything from their last colon. Examples: folder "Docs\Sub"
                // becomes "/Docs/Sub/", and file "Docs\a.txt:3" becomes "/Docs/a.txt".
                var sItem = "";
                sItem = item.ItemPath.Replace('\\', '/');
                if (!sItem.StartsWith(@"/"))
                {
                    sItem = @"/" + sItem;
                }
                if (!item.IsFile)
                {
                    if (!sItem.EndsWith(@"/"))
                        sItem = sItem + @"/";
                }
                if (item.IsFile)
                {
                    int i = sItem.LastIndexOf(':');
                    if (i >= 0)
                    {
                        sItem = sItem.Remove(i);
                    }
                }
                // EnumRstSetTmp is rebuilt as a fresh copy of EnumRstSet on each click, so the
                // trimming below starts from the current set.
                TVControl.EnumRstSetTmp = new List<String>(TVControl.EnumRstSet);

                // On uncheck, the entry that CompareString matches against sItem is removed, then
                // every entry that occurs inside sItem. Example: unchecking "/Docs/Sub/" removes
                // "/Docs/Sub/" and "/Docs/" if they are present.
                if (item.IsChecked == CheckState.Unchecked)
                {
                    if (TVControl.EnumRstSetTmp != null && TVControl.EnumRstSetTmp.Count > 0)
                    {
                        // FirstOrDefault gives null when nothing matches, and List.Remove(null)
                        // then removes nothing from a list that holds no null.
                        String newPath = TVControl.EnumRstSet.FirstOrDefault(rstPath => rstPath.Equals(CompareString(rstPath, sItem)));
                        TVControl.EnumRstSetTmp.Remove(newPath);
                        foreach (string path in TVControl.EnumRstSetTmp.ToList())
                        {
                            if (sItem.IndexOf(path) >= 0)
                            {
                                TVControl.EnumRstSetTmp.Remove(path);
                            }
                        }
                    }
                }
                if (!_treeView_Remote.SelectedNode.IsLeaf && _treeView_Remote.SelectedNode.IsExpanded)
                {
                    TVControl.RefreshColChildChecks(_treeView_Remote.SelectedNode);
                }

                TVControl.ParentCheck(_treeView_Remote.SelectedNode);
                TVControl.ParentCheck(temptree.SelectedNode);
                // When the item and its parent are both checked, the parent path is normalized the
                // same way as sItem ("Docs" becomes "/Docs/"), and temporary entries containing it
                // are removed.
                if (item.IsChecked == CheckState.Checked)
                {
                    if (item.Parent.IsChecked == CheckState.Checked)
                    {
                        string sParent = item.Parent.ItemPath.Replace('\\', '/');
                        if (!sParent.StartsWith(@"/"))
                        {
                            sParent = @"/" + sParent;
                        }
                        if (!sParent.EndsWith(@"/"))
                            sParent = sParent + @"/";
                        if (TVControl.EnumRstSetTmp != null && TVControl.EnumRstSetTmp.Count > 0)
                        {
                            foreach (string path in TVControl.EnumRstSetTmp.ToList())
                            {
                                if (path.IndexOf(sParent) >= 0)
                                {
                                    TVControl.EnumRstSetTmp.Remove(path);
                                }
                            }
                        }
                    }
                }
                // The restore sets and the list view are rebuilt only when the remote root's first
                // child has children; otherwise both are left as they were.
                if (_treeView_Remote.Root.Children[0].Children.Count > 0)
                {
                    TreeNodeAdv allnode = _treeView_Remote.Root.Children[0].Children[0];

                    BaseItem itemnode = (BaseItem)allnode.Tag;
                    // Both restore sets are cleared and rebuilt by the traversal. Afterwards the
                    // temporary set is its own copy of the de-duplicated list.
                    TVControl.EnumRstSet.Clear();
                    TVControl.EnumRstSetTmp.Clear();
                    TVControl.TraverseColTreeForBkSetSmart(allnode, temptree.SelectedNode, ref TVControl.EnumRstSet, ref TVControl.EnumRstSetTmp);
                    TVControl.ParentCheck(allnode);
                    TVControl.EnumRstSet = TVControl.EnumRstSet.Distinct().ToList();
                    TVControl.EnumRstSetTmp = TVControl.EnumRstSet.ToList();
                    temptree.Refresh();
                    // Only on a dedup server are the trash-search and snapshot-search flags passed
                    // on; otherwise both are sent as false.
                    if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
                    {
                        TVControl.SaveRestoreSet(IsLocalTreeview, IsTrashSearch, IsSnapshotSearch);
                    }
                    else
                    {
                        TVControl.SaveRestoreSet(IsLocalTreeview, false, false);
                    }

                    // The list view is refilled from the restore set. Folders (ending "/") are
                    // inserted at the top with image 1, and files are appended with image 0.
                    // Example: "/A/", "/B/", "/c.txt:5" shows as "/B/", "/A/", "/c.txt".
                    Sch_LV_Restoreset.Items.Clear();

                    foreach (String strPath in TVControl.EnumRstSet)
                    {
                        if (strPath.EndsWith("/"))
                        {
                            var listitem = new ListViewItem(strPath, 1);
                            Sch_LV_Restoreset.Items.Insert(0, listitem);                            
                        }
                        else
                        {
                            // Path without the version suffix
                            string PathWithoutMeta = strPath;                            

                            // The text after the last colon is converted to Int64 and formatted as
                            // a size before it is cut off the shown path. long.Parse throws if
                            // that text is not numeric, and this branch has no catch.
                            int i = PathWithoutMeta.LastIndexOf(':');
                            if (i >= 0)
                            {
                                string sVersionIndex = PathWithoutMeta.Substring(i + 1);
                                var nSize = Util.FormatSize(long.Parse(Util.ConvertToType("int64", sVersionIndex)));
                                
                                PathWithoutMeta = PathWithoutMeta.Remove(i);
                            }

                            var listItem = new ListViewItem(PathWithoutMeta, 0);
                            Sch_LV_Restoreset.Items.Add(listItem);
                        }
                    }
                    // The watermark label is shown in front only when the restore list is empty.
                    if (Sch_LV_Restoreset.Items.Count == 0)
                    {
                        lbl_WaterMarkRstset_Mainfrm.Visible = true;
                        lbl_WaterMarkRstset_Mainfrm.BringToFront();
                    }
                    else
                    {
                        lbl_WaterMarkRstset_Mainfrm.Visible = false;
                    }
                }

            }
        }

        /// <summary>
        /// This clears every check in the remote tree and empties the restore selection. Nothing
        /// happens when the tree has no top-level item.
        /// </summary>
        public void ClearRestoreTreeView()
        {
            try
            {
                // Indexing Children[0] throws when the root has no children; the catch traces the
                // message and nothing is cleared.
                if (_treeView_Remote.Root.Children[0].Children.Count > 0)
                {
                    // The Parent of the first top-level item is set to Unchecked first; then
                    // ClearLocalTreeTraverse walks down from that item, and the restore set is
                    // emptied.
                    TreeNodeAdv allnode = _treeView_Remote.Root.Children[0].Children[0];
                    ((BaseItem)allnode.Tag).Parent.IsChecked = CheckState.Unchecked;            
                    TVControl.ClearLocalTreeTraverse(allnode);
                    TVControl.EnumRstSet.Clear();
                    Refresh();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("ClearRestoreTreeView: " + ex.Message);
            }
        }
        #endregion

        #endregion

        #region Refresh backupsize backward thread

        /// <summary>
        /// Records the size and last-write stamp of a path in FolderDataItems. If an entry with the
        /// same path already exists it is updated in place; otherwise a new one is added. The
        /// directory case and the file case sit in separate try blocks, so a failure in one still
        /// lets the other run.
        /// </summary>
        public void addFoldersize(String folderpath)
        {
            Clientutil objClientutil = new Clientutil();
            int Index = -1;
            try
            {
                FileAttributes fileattr;
                // Long path prefix for paths beyond the normal length limit
                if(folderpath.Length > 240)
                    fileattr = GetFileAttributes(@"\\?\" + folderpath);
                else
                    fileattr = GetFileAttributes(folderpath);
                // A value of -1 has every bit set, Directory included, so the attr test is what
                // keeps such a result out of the directory branch.
                int attr = (int)fileattr;
                if ((fileattr & FileAttributes.Directory) == FileAttributes.Directory && attr != -1)
                {
                    Client.Forms.Main_UI.FolderSizeList Item;
                    DirectoryInfo dirinfo = new DirectoryInfo(folderpath);

                    DateTime lastwrite = dirinfo.LastWriteTime;
                    Int64 dttime = Convert.ToInt64(lastwrite.ToString("yyyymmddhhmmss"));
                    // A directory's size comes from Clientutil.CalculateSize, while a file's size
                    // below comes from FileInfo.Length.
                    long size = objClientutil.CalculateSize(folderpath);

                    // Folderpaths is keyed by the path itself, and the Contains test keeps a
                    // repeated path from being added a second time.
                    if (!Folderpaths.Contains(folderpath))
                        Folderpaths.Add(folderpath, folderpath);                    

                    Item = new Client.Forms.Main_UI.FolderSizeList();

                    Item.Folderpath = folderpath;
                    Item.FolderSize = size;
                    Item.DateTime = Convert.ToInt64(lastwrite.ToString("yyyymmddhhmmss"));

                    FolderDataItems.Distinct();
                    // The entry is matched by exact path text. When found, it is read, updated and
                    // stored back at the same index.
                    Index = FolderDataItems.FindIndex(lst => lst.Folderpath == Item.Folderpath);
                    if (Index >= 0)
                    {
                        Client.Forms.Main_UI.FolderSizeList Itemm = FolderDataItems[Index];
                        Itemm.DateTime = Item.DateTime;
                        Itemm.FolderSize = Item.FolderSize;
                        FolderDataItems[Index] = Itemm;
                    }
                    else
                    {
                        FolderDataItems.Add(Item);
                        FolderDataItems.Distinct();
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("addFoldersize :  " + ex.Message);
            }

            try
            {
                // A directory path fails File.Exists, so at most one of the two blocks records any
                // given path.
                if (File.Exists(folderpath))
                {
                    Client.Forms.Main_UI.FolderSizeList Item;
                    FileInfo fileinfo = new FileInfo((@folderpath));

                    DateTime lastwrite = fileinfo.LastWriteTime;
                    Int64 dttime = Convert.ToInt64(lastwrite.ToString("yyyymmddhhmmss"));
                    long size = fileinfo.Length;
                    if (!Folderpaths.Contains(folderpath))
                        Folderpaths.Add(folderpath, folderpath);                    

                    Item = new Client.Forms.Main_UI.FolderSizeList();

                    Item.Folderpath = folderpath;
                    Item.FolderSize = size;
                    Item.DateTime = Convert.ToInt64(lastwrite.ToString("yyyymmddhhmmss"));

                    FolderDataItems.Distinct();
                    Index = FolderDataItems.FindIndex(lst => lst.Folderpath == Item.Folderpath);
                    if (Index >= 0)
                    {
                        Client.Forms.Main_UI.FolderSizeList Itemm = FolderDataItems[Index];
                        Itemm.DateTime = Item.DateTime;
                        Itemm.FolderSize = Item.FolderSize;
                        FolderDataItems[Index] = Itemm;
                    }
                    else
                    {
                        FolderDataItems.Add(Item);
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("addFoldersize :  " + ex.Message);
            }
        }

        /// <summary>
        /// Sums the sizes of all files under a folder, going into subfolders recursively. It
        /// returns the total gathered so far if any error is swallowed, and 0 when the first search
        /// fails.
        /// </summary>
        public long GetFolderFilesSize(string strInputPath)
        {
            IntPtr hFind = new IntPtr(-1);
            IDComponent.Utility.UtilDeclare.WIN32_FIND_DATA findFileData = new IDComponent.Utility.UtilDeclare.WIN32_FIND_DATA();
            Int64 fileSize = 0;

            try
            {
                // Child paths are built by plain concatenation onto sTempStr, so the input path
                // needs a trailing backslash. The recursive calls and GetTotalHDDSize both pass
                // one.
                String sTempStr = strInputPath;

                strInputPath += strInputPath.EndsWith(@"\") ? @"*.*" : @"\*.*";
                
                // Long path prefix for paths beyond the normal length limit
                if (strInputPath.Length > 240)
                    hFind = IDComponent.Utility.UtilDeclare.FindFirstFile(@"\\?\" + strInputPath, ref findFileData);
                else
                {
                    hFind = IDComponent.Utility.UtilDeclare.FindFirstFile(strInputPath, ref findFileData);
                }
                string strDirPath = string.Empty;

                if (hFind != IDComponent.Utility.UtilDeclare.INVALID_HANDLE_VALUE)
                {
                    do
                    {
                        // The "." and ".." entries are skipped, so the recursion never climbs back
                        // up or loops on the same folder.
                        if (string.Compare(findFileData.cFileName, ".") != 0 && string.Compare(findFileData.cFileName, "..") != 0 && string.Compare(findFileData.cFileName, "") != 0)
                        {
                            strDirPath = sTempStr + findFileData.cFileName;

                            if ((findFileData.dwFileAttributes & FileAttributes.Directory) != 0)
                            {
                                if (!strDirPath.EndsWith(@"\"))
                                    strDirPath += @"\";
                                fileSize += GetFolderFilesSize(strDirPath);
                            }
                            else
                            {
                                try
                                {
                                    // A file size is joined from two 32-bit halves. Example:
                                    // nFileSizeHigh 1 and nFileSizeLow 16 give (1 << 32) | 16 =
                                    // 4294967312.
                                    if (findFileData.nFileSizeHigh == 0)
                                        fileSize += findFileData.nFileSizeLow;
                                    else
                                        fileSize += ((long)findFileData.nFileSizeHigh << 32) | findFileData.nFileSizeLow;
                                }
                                catch { }
                            }
                        }
                    }
                    while (UtilDeclare.FindNextFile(hFind, ref findFileData));
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The search handle is closed in finally and only when it is valid, so a failed
                // first search is not closed.
                if (hFind != IDComponent.Utility.UtilDeclare.INVALID_HANDLE_VALUE)
                    UtilDeclare.FindClose(hFind);
            }
            return fileSize;
        }

        /// <summary>
        /// Returns the used space of a drive named like "C:". A mapped drive, found through the
        /// Win32_MappedLogicalDisk WMI class, is measured by summing its files. A local drive gives
        /// TotalSize minus TotalFreeSpace. The result is -1 when the drive is not found or not
        /// ready, or when an error occurs.
        /// </summary>
        public double GetTotalHDDSize(string driveName)
        {
            try
            {
                var wmiSearcher = new ManagementObjectSearcher("select * from Win32_MappedLogicalDisk");

                foreach (var wmiDrive in wmiSearcher.Get())
                {
                    if (driveName == wmiDrive["name"].ToString())
                    {
                        return GetFolderFilesSize(driveName + @"\");
                    }
                }

                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    // DriveInfo.Name carries a trailing backslash ("C:\"), so the backslash is
                    // added to driveName before the names are compared.
                    if (drive.Name == driveName + @"\" && drive.IsReady)
                    {
                        return drive.TotalSize - drive.TotalFreeSpace;
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                Write_Trace("GetTotalHDDSize: " + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Runs while the user is logged in and wakes about every three seconds. The first pass
        /// stores the current backup-set name. When that name later differs, ignoring case,
        /// FolderDataItems and Folderpaths are cleared and the method returns, which ends the loop.
        /// </summary>
        public void Calculatesize(Util objUtil)
        {
            Clientutil objClientutil = new Clientutil();

            while (UserDetails.GetUserDetailsObj().bLogedin)
            {
                Thread.Sleep(3000);

                if (String.IsNullOrEmpty(sPrvSizeCalcBackupset))
                {
                    sPrvSizeCalcBackupset = m_CurrentBackupSet;
                }


                if (sPrvSizeCalcBackupset.ToLowerInvariant() != m_CurrentBackupSet.ToLowerInvariant())
                {
                    sPrvSizeCalcBackupset = m_CurrentBackupSet;
                    FolderDataItems.Clear();
                    Folderpaths.Clear();
                    return;
                }
                Thread.Sleep(2);
                try
                {
                    Thread.Sleep(1);
                }
                catch (Exception ex)
                {
                    Write_Trace("Thread of Calculuate folder size :  " + ex.Message);
                }

            }
        }
        #endregion
        #region Check for duplicate entries from Backup set
        /// <summary>
        /// Returns false when sPath is already a key, because Hashtable.Add throws on a duplicate
        /// key. A null path also returns false, because the key cannot be null. An empty path is
        /// never added but still returns true.
        /// </summary>
        public bool CheckForDuplicate(string sPath, Hashtable HASH_DUPLICATE)
        {
            try
            {
                if (sPath != "")
                {
                    HASH_DUPLICATE.Add(sPath, sPath);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Refresh BackupSize, To check wether sub directory is present in arrayA
        /// <summary>
        /// Collapses paths that have a prefix relation into the shorter one. Example: "C:\A\",
        /// "C:\A\B\" and "D:\" become "C:\A\" and "D:\". The test is on raw text, so "C:\A" also
        /// counts as a prefix of "C:\AB". If an error occurs, the de-duplicated input is returned.
        /// </summary>
        public string[] addList(string[] Array)
        {
            int cnt = 0;

            try
            {
                // After Distinct, two different entries of equal length can never match as
                // prefixes, so only strictly shorter entries take part.
                Array = Array.Distinct().ToArray();

                List<string> objList = new List<string>();

                for (int ik = 0; ik < Array.Length; ik++)
                {
                    Thread.Sleep(1);
                    bool isExist = false;
                    for (int iis = 0; iis < Array.Length; iis++)
                    {
                        if (iis == ik)
                            continue;
                        Thread.Sleep(1);
                        // cnt is 0 on the first comparison, so Application.DoEvents runs then and
                        // after every further 50 comparisons, which keeps the form responsive
                        // during this quadratic scan.
                        if (cnt % 50 == 0)
                        {
                            Application.DoEvents();
                            cnt = 0;
                        }
                        if (Array[ik].ToString().Length > Array[iis].ToString().Length)
                        {
                            if (Array[ik].ToString().Substring(0, Array[iis].ToString().Length) ==
                                    Array[iis].ToString())
                            {
                                objList.Add(Array[iis].ToString());
                                isExist = true;
                            }
                        }
                        else
                        {
                            if (Array[iis].ToString().Substring(0, Array[ik].ToString().Length) ==
                                Array[ik].ToString())
                            {
                                objList.Add(Array[ik].ToString());
                                isExist = true;
                            }
                        }
                        cnt++;
                    }
                    // An entry that has no prefix relation to any other entry is kept as it is.
                    if (isExist == false)
                    {
                        objList.Add(Array[ik]);
                    }
                }
                return objList.Distinct().ToArray();
            }
            catch (Exception ex)
            {
                Write_Trace("addList: " + ex.Message);
                return Array;
            }
        }
        /// <summary>
        /// Finds the first entry whose path matches exactly and returns its FolderSize as text.
        /// When no entry matches, Size stays "" and the result is false.
        /// </summary>
        public bool Getsize(List<Client.Forms.Main_UI.FolderSizeList> Data, string Folderpath, out string Size)
        {
            bool flag = false;
            Size = "";
            try
            {
                for (int P = 0; P < Data.Count; P++)
                {
                    Thread.Sleep(1);
                    Client.Forms.Main_UI.FolderSizeList Item = Data[P];
                    if (Item.Folderpath == Folderpath)
                    {
                        Size = Item.FolderSize.ToString();
                        flag = true;
                        break;
                    }
                }
                return flag;
            }
            catch (Exception ex)
            {
                Write_Trace("Getsize: " + ex.Message);
                return flag;
            }
        } 
        #endregion

        #region OnloadCode for Backup & restore window
        /*Create default online and local backupsets*/
        public bool LoadBackupSet(string bkpSet = null)
        {
            // A null or empty name initializes all three backup controls. A name starting with
            // "Default" initializes the online and network controls, and one starting with "Local"
            // initializes the local control. Any other name initializes none. The drive list, the
            // mapped-drive sets and the XML backup set are then loaded, and the method returns
            // true.
            if (!String.IsNullOrEmpty(bkpSet))
            {
                if (bkpSet.StartsWith("Default"))
                {
                    OnlineBackupControl.InitializeBackupControl();
                    NetworkBackupControl.InitializeBackupControl();
                }
                else if (bkpSet.StartsWith("Local"))
                {
                    LocalBackupControl.InitializeBackupControl();
                }
            }
            else
            {
                OnlineBackupControl.InitializeBackupControl();
                LocalBackupControl.InitializeBackupControl();
                NetworkBackupControl.InitializeBackupControl();
            }
            CreateDrivesInfo();
            CreateMappedDriveBkpSetsforElmeRa();

            LoadXMLBackupset();
            return true;
        }

        public void CreateDrivesInfo()
        {
            try
            {
                // The drive list is rebuilt from scratch. Every drive that IsRemovableDrive does
                // not report as removable is recorded as Fixed. An exception part-way through
                // leaves the drives recorded so far in place.
                drivesInfo.Clear();
                foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
                {
                    if (objUtil.IsRemovableDrive(driveInfo.Name))
                    {
                        drivesInfo.Add(driveInfo.Name, DriveType.Removable);
                    }
                    else
                    {
                        drivesInfo.Add(driveInfo.Name, DriveType.Fixed);
                    }
                }
 
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in CreateDrivesInfo()" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds the given drives to the drive list as removable or fixed.
        /// </summary>
        /// <param name="drives"></param>
        private void AddDrivesUsingWMI(DriveInfo[] drives)
        {
            try
            {
                // Unlike CreateDrivesInfo, this appends to drivesInfo without clearing it first.
                foreach (DriveInfo driveInfo in drives)
                {
                    if (objUtil.IsRemovableDrive(driveInfo.Name))
                    {
                        drivesInfo.Add(driveInfo.Name, DriveType.Removable);
                    }
                    else
                    {
                        drivesInfo.Add(driveInfo.Name, DriveType.Fixed);
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception occured in AddDrivesUsingWMI, \n " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This function checks for Mapped Drives, if any present separate them from backup set
        /// </summary>
        /// <param name="backupsetname"></param>
        /// <param name="isOnlineBkpSet"></param>
        private void CreateMappedDriveBkpSets(string backupsetname, bool isOnlineBkpSet)
        {
            try
            {
                // Reads the default or local backup set and finds the paths in it that are on
                // mapped drives. It removes them from that set and merges them with the paths
                // already stored in the mapped-drive set. It then writes the mapped set and
                // rewrites the original set without them. Nothing is written when no mapped paths
                // are found.
                List<string> lstMappedDrvBkpSet = new List<string>();
                List<string> lstBkpSet = new List<string>();
                Clientutil objClientutil = new Clientutil();
                string sEncPwd = string.Empty;
                BackupSetType bkpSetType;

                var sBkpDefaultName = @"Default BackupSet_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);
                var sBkpLocalName = @"LocalBackupSet_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);
                var mappedBkpSetName = @"MappedDriveBackupSet_Online_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);

                // objUtil is created from the client's log and executable paths when it has not
                // been set yet, because every step below calls it.
                if (objUtil == null)
                    objUtil = new Util(objClientutil.sLogPath, objClientutil.sEXEPath, (Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename)));

                objUtil.ReadUserProfile(objClientutil.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sEncPwd);

                if (isOnlineBkpSet)
                {
                    bkpSetType = IDComponent.Utility.BackupSetType.OnlineBackupSet;
                    objUtil.ReadBackupSetContent(sBkpDefaultName, sEncPwd, ref lstBkpSet);
                }
                else
                {
                    bkpSetType = IDComponent.Utility.BackupSetType.LOCALBACKUPSET;
                    objUtil.ReadBackupSetContent(sBkpLocalName, sEncPwd, ref lstBkpSet);
                }

                List<string> mappedPaths = GetMappedDrivePaths(lstBkpSet);
                if (mappedPaths.Count > 0)
                {
                    // Except also removes duplicates, so the rewritten backup set holds each
                    // remaining path once.
                    lstBkpSet = lstBkpSet.Except(mappedPaths).ToList();
                    bool isScheduledRemove = true;
                    if (lstBkpSet.Count == 0)
                        isScheduledRemove = false;

                    List<String> lstPrvMapBkpSet = new List<string>();
                    objUtil.ReadBackupSetContent("MappedDriveBackupSet_Online_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename), objClientutil.sUsername, ref lstPrvMapBkpSet);

                    // Mapped paths stored earlier are appended to the new ones, so the mapped set
                    // keeps its earlier entries when it is rewritten below.
                    if (lstPrvMapBkpSet.Count > 0)
                        mappedPaths.AddRange(lstPrvMapBkpSet);

                    objUtil.WriteBackupSetXML(mappedBkpSetName, sEncPwd, bkpSetType);
                    // Each set's content is written as one path per line, joined with "\r\n".
                    objUtil.WriteBackupSetContent(mappedBkpSetName, sEncPwd, string.Join("\r\n", mappedPaths.ToArray()));

                    // ScheduleMappedData receives false when every path in the set was on a mapped
                    // drive and the original set is now empty.
                    ScheduleMappedData(isScheduledRemove);
                    
                    if (isOnlineBkpSet)
                        objUtil.WriteBackupSetContent(sBkpDefaultName, sEncPwd, string.Join("\r\n", lstBkpSet.ToArray()));
                    else
                        objUtil.WriteBackupSetContent(sBkpLocalName, sEncPwd, string.Join("\r\n", lstBkpSet.ToArray()));

                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in CreateMappedDriveBkpSets. Reason: " + ex.Message);                
            }
        }

        #endregion
    }
}
