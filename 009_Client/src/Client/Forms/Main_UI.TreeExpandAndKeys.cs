/*
 * Keeps the main form's two tree views (a local tree and one named "_treeViewRemote") in step with
 * the backup and restore path lists held on TVControl. When a local node expands, each child gets
 * its exclude flag from the exclusion lookups and its check state from EnumBkupSet and
 * EnumBkupSetTmp; when a remote node expands, the same is done against EnumRstSet and
 * EnumRstSetTmp after item paths are turned into slash-separated form. A Space key release
 * rebuilds the backup or restore list by walking the tree from its first real node. For the remote
 * tree it also saves the set and refills the restore-set list view. Entries in the Tmp lists are
 * moved out as matching child nodes appear, and every handler sends exceptions to the trace rather
 * than letting them reach the UI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Resources;
using Newtonsoft.Json;
using IDComponent.Utility;
using Client.TreeViews;
using TreeView.Controls.Tree;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        /// <summary>
        /// Sets exclude flags and check states on the children of a node that has just expanded,
        /// then re-sorts them if the tree has a sorted column.
        /// </summary>
        private void _treeView_Expanded(object sender, TreeViewAdvEventArgs e)
        {
            // A sender that is not a TreeViewAdv leaves ts null, so ts.Name throws and the catch
            // below writes the trace.
            TreeViewAdv ts = sender as TreeViewAdv;
            try
            {
                #region OnExpanded for Local TreeView
                // Any tree not named "_treeViewRemote" is treated as the local tree.
                if (ts.Name != "_treeViewRemote")
                {
                    // RefreshExcludeList runs only while Globalindex is zero, so the exclusion
                    // data is reloaded before the children are tested against it.
                    if (Globalindex == 0)
                    {
                        Globalindex = 0;

                        RefreshExcludeList();
                    }

                    // The "My Local" root is itself never shown as excluded.
                    if ((e.Node.Tag != null) && (e.Node.Tag.ToString() == "My Local"))
                    {
                        e.Node.IsExclude = false;
                    }
                    // Each child asks GetExcludepartialitem about its path text, passing false for
                    // files and true for folders.
                    for (int i = 0; i < e.Node.Children.Count; i++)
                    {
                        bool excludeState = false;
                        if (((BaseItem)e.Node.Children[i].Tag).IsFile)
                        {
                            excludeState = GetExcludepartialitem(false, e.Node.Children[i].Tag.ToString());
                        }
                        else
                        {
                            excludeState = GetExcludepartialitem(true, e.Node.Children[i].Tag.ToString());
                            // Directly under "My Local", a one-character child name (such as "C",
                            // which becomes "C:\\" further down) is never excluded by the
                            // partial-item lookup.
                            if ((e.Node.Tag != null) && (e.Node.Tag.ToString() == "My Local") && (e.Node.Children[i].Tag.ToString().Length == 1))
                            {
                                excludeState = false;
                            }
                        }
                        if (excludeState)
                        {
                            e.Node.Children[i].IsExclude = true;
                        }
                        else
                        {
                            e.Node.Children[i].IsExclude = false;
                        }
                        // An entry in Excludefolderfiles keyed by the child's path text marks it
                        // excluded even after the one-character exception above; a missing key
                        // reads as null.
                        if (Excludefolderfiles[(object)e.Node.Children[i].Tag.ToString()] != null)
                        {
                            e.Node.Children[i].IsExclude = true;
                        }
                    }
                    if (e.Node.IsExclude)
                    {
                        if ((e.Node.Tag == null || e.Node.Tag.ToString() == "My Local"))
                        {
                            if (e.Node.Parent.ToString() != "My Local")
                            {
                                var currentLength = e.Node.Tag.ToString().Length;
                            }
                        }
                    }
                }

                #endregion

                #region Check states for Local TreeView
                // Second pass over the same local node, this time setting check states.
                if (ts.Name != "_treeViewRemote")
                {
                    BaseItem item = (BaseItem)e.Node.Tag;
                    // A node with no BaseItem tag ends the handler here, so the sorting step at
                    // the end is skipped as well.
                    if (item == null) return;
                    // While pending backup paths remain, the "My Local" root is forced to
                    // Indeterminate so that its children go through the matching branch below
                    // instead of simply inheriting a full check.
                    if ((item.ToString() == "My Local") && (TVControl.EnumBkupSetTmp.Count > 0))
                    {
                        item.IsChecked = CheckState.Indeterminate;
                    }
                    // A fully checked parent passes Checked to every child.
                    if (item.IsChecked == CheckState.Checked)
                    {
                        for (int i = 0; i < e.Node.Children.Count; i++)
                        {
                            BaseItem cldItem = (BaseItem)e.Node.Children[i].Tag;
                            if (cldItem.Size != null)
                            {
                                // The size is formatted only when "B" is not found past the first
                                // character: "2048" gives -1 and is formatted, while "2 KB" gives
                                // 2 and is left as it is.
                                if (cldItem.Size.IndexOf("B") <= 0)
                                {
                                    cldItem.Size = FormatSize(cldItem.Size);
                                }
                            }
                            cldItem.IsChecked = CheckState.Checked;
                        }
                    }
                    else if (item.IsChecked == CheckState.Unchecked || item.IsChecked == CheckState.Indeterminate)
                    {
                        // Unchecked or indeterminate parent: each child's state is worked out from
                        // the saved and pending backup lists.
                        for (int i = 0; i < e.Node.Children.Count; i++)
                        {
                            BaseItem cldItem = (BaseItem)e.Node.Children[i].Tag;
                            if (cldItem.Size != null)
                            {
                                if (cldItem.Size.IndexOf("B") <= 0)
                                {
                                    cldItem.Size = FormatSize(cldItem.Size);
                                }
                            }
                            if (TVControl != null)
                            {

                                // An exact path match in either list means the child itself was
                                // selected.
                                if (TVControl.EnumBkupSet.Contains(cldItem.ItemPath) || TVControl.EnumBkupSetTmp.Contains(cldItem.ItemPath))
                                {
                                    // The child is checked only when its parent is not unchecked
                                    // or is the root; ParentCheck then updates the ancestors, and
                                    // the path is added to EnumBkupSet if it is missing.
                                    if (cldItem.Parent.IsChecked != CheckState.Unchecked || cldItem.Parent.ToString() == "My Local")
                                    {
                                        ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;

                                        TVControl.ParentCheck(e.Node.Children[i]);
                                        if (!TVControl.EnumBkupSet.Contains(cldItem.ItemPath))
                                            TVControl.EnumBkupSet.Add(cldItem.ItemPath);
                                    }
                                    // The pending entry is removed whether or not the child ended
                                    // up checked, so it is matched only once.
                                    TVControl.EnumBkupSetTmp.Remove(cldItem.ItemPath);
                                }
                                else
                                {
                                    // Builds a key from the display name: "Docs" becomes "Docs\\",
                                    // and a one-character name such as "C" becomes "C:\\".
                                    string rstPath = "";

                                    if (cldItem.ToString().Length > 1)
                                        rstPath = cldItem.ToString() + "\\";
                                    else
                                        rstPath = cldItem.ToString() + ":\\";
                                    // A saved path that contains the key anywhere (IndexOf is not
                                    // limited to a prefix) makes the child Indeterminate; an exact
                                    // match makes it Checked. The loop runs on, so a later entry
                                    // can overwrite the state set by an earlier one.
                                    foreach (string str in TVControl.EnumBkupSet)
                                    {
                                        if (str.IndexOf(rstPath) >= 0)
                                        {
                                            // Under the root any match applies; deeper down, a
                                            // match applies only while the parent is not
                                            // unchecked.
                                            if (cldItem.Parent.ToString() == "My Local")
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                            else if ((cldItem.Parent.ToString() != "My Local") && (cldItem.Parent.IsChecked != CheckState.Unchecked))
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                        }
                                        if (str == rstPath)
                                        {
                                            if (cldItem.Parent.ToString() == "My Local")
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                            }
                                            else if ((cldItem.Parent.ToString() != "My Local") && (cldItem.Parent.IsChecked != CheckState.Unchecked))
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                            }
                                        }
                                    }
                                    // In the pending list an exact match gives Checked, and a
                                    // containing match gives Indeterminate only if the child is
                                    // not already Checked, so a partial match cannot downgrade a
                                    // full one.
                                    foreach (string str in TVControl.EnumBkupSetTmp)
                                    {
                                        if (str == rstPath)
                                        {
                                            if (cldItem.Parent.ToString() == "My Local")
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                            }
                                            else if ((cldItem.Parent.ToString() != "My Local") && (cldItem.Parent.IsChecked != CheckState.Unchecked))
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                            }
                                        }
                                        else if (str.IndexOf(rstPath) >= 0 && ((BaseItem)e.Node.Children[i].Tag).IsChecked != CheckState.Checked)
                                        {
                                            if (cldItem.Parent.ToString() == "My Local")
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                            else if ((cldItem.Parent.ToString() != "My Local") && (cldItem.Parent.IsChecked != CheckState.Unchecked))
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                #region OnExpanded for remote TreeView
                else if (ts.Name == "_treeViewRemote")
                {
                    // Remote tree: the same two-step logic, matched against the restore lists.
                    BaseItem item = (BaseItem)e.Node.Tag;
                    string sItemPath = string.Empty;
                    // As in the local branch, an untagged node returns before the sorting step.
                    if (item == null) return;

                    // Both the "My Account" and "My Device" roots become Indeterminate while
                    // restore entries exist.
                    if (item.ToString() == "My Account" || item.ToString() == "My Device")
                    {
                        if (TVControl.EnumRstSet.Count > 0)
                        {
                            item.IsChecked = CheckState.Indeterminate;
                        }
                    }
                    // A fully checked parent marks every tagged child Checked.
                    if (item.IsChecked == CheckState.Checked)
                    {
                        for (int i = 0; i < e.Node.Children.Count; i++)
                        {
                            BaseItem cldItem = (BaseItem)e.Node.Children[i].Tag;
                            // Children with a null tag are skipped here; in the branch below they
                            // are not checked for null.
                            if (cldItem != null)
                            {
                                // Unlike the local tree, an empty size is also left unformatted.
                                if (!string.IsNullOrEmpty(cldItem.Size) && cldItem.Size.IndexOf("B") <= 0)
                                {
                                    cldItem.Size = FormatSize(cldItem.Size);
                                }
                                cldItem.IsChecked = CheckState.Checked;
                            }
                        }
                    }
                    else if (item.IsChecked == CheckState.Unchecked || item.IsChecked == CheckState.Indeterminate)
                    {
                        // Unchecked or indeterminate parent: each child is matched against the
                        // restore lists.
                        for (int i = 0; i < e.Node.Children.Count; i++)
                        {
                            BaseItem cldItem = (BaseItem)e.Node.Children[i].Tag;
                            if (!string.IsNullOrEmpty(cldItem.Size) && cldItem.Size.IndexOf("B") <= 0)
                            {
                                cldItem.Size = FormatSize(cldItem.Size);
                            }
                            if (TVControl != null)
                            {
                                // Turns ItemPath into restore-list form: backslashes become
                                // slashes, a leading slash is added, and folders end in "/". For
                                // example, folder "Docs\\Work" becomes "/Docs/Work/".
                                sItemPath = cldItem.ItemPath.Replace('\\', '/');
                                if (!sItemPath.StartsWith("/"))
                                {
                                    sItemPath = "/" + sItemPath;
                                }
                                if (!cldItem.IsFile && !sItemPath.EndsWith("/"))
                                {
                                    sItemPath += "/";
                                }

                                // For files, everything from the last ':' onward is dropped,
                                // because restore entries keep a file's size after that colon (the
                                // list-view code below parses it). For example, "/Docs/a.txt:2048"
                                // becomes "/Docs/a.txt".
                                if (cldItem.IsFile)
                                {
                                    int index = sItemPath.LastIndexOf(':');
                                    if (index >= 0)
                                        sItemPath = sItemPath.Remove(index);
                                }
                                // Builds a copy of EnumRstSet with each size suffix stripped so
                                // entries compare directly with sItemPath. It is rebuilt for every
                                // child.
                                var EnumRstSetiatmp = new List<string>();
                                string strRstPath2 = string.Empty;
                                foreach (string strRstPath in TVControl.EnumRstSet)
                                {
                                    strRstPath2 = strRstPath;
                                    int index = strRstPath2.LastIndexOf(':');
                                    if (index >= 0)
                                        strRstPath2 = strRstPath2.Remove(index);
                                    EnumRstSetiatmp.Add(strRstPath2);
                                }
                                // In a snapshot search each stripped entry also loses its last
                                // nine characters before matching. An entry shorter than nine
                                // characters makes Substring throw, and the catch then ends the
                                // handler.
                                if (IsSnapshotSearch)
                                {
                                    EnumRstSetiatmp = EnumRstSetiatmp.Select(rstPath => rstPath.Substring(0, rstPath.Length - 9)).ToList();
                                }                                

                                // An exact match in the stripped saved list or the pending list
                                // means the child was selected.
                                if (EnumRstSetiatmp.Contains(sItemPath) || TVControl.EnumRstSetTmp.Contains(sItemPath))
                                {
                                    // Checks the child when its parent is not unchecked or is one
                                    // of the two roots, then updates the ancestors.
                                    if (( cldItem.Parent.IsChecked != CheckState.Unchecked || cldItem.Parent.ToString() == "My Account" || cldItem.Parent.ToString() == "My Device"))
                                    {
                                        ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;

                                        TVControl.ParentCheck(e.Node.Children[i]);
                                        // Only a path missing from the stripped list is added, and
                                        // it is added in its normalized form without a size
                                        // suffix.
                                        if (!EnumRstSetiatmp.Contains(sItemPath))
                                            TVControl.EnumRstSet.Add(sItemPath);
                                    }
                                    // The pending entry is consumed whether or not the child was
                                    // checked.
                                    TVControl.EnumRstSetTmp.Remove(sItemPath);
                                }
                                else
                                {
                                    // childRstPath is built with the same steps as sItemPath, so
                                    // the two hold the same text.
                                    string childRstPath = "";

                                    childRstPath = cldItem.ItemPath.Replace('\\', '/');
                                    if (!childRstPath.StartsWith("/"))
                                    {
                                        childRstPath = "/" + childRstPath;
                                    }
                                    if (!cldItem.IsFile && !childRstPath.EndsWith("/"))
                                    {
                                        childRstPath += "/";
                                    }
                                    if (cldItem.IsFile)
                                    {
                                        int index = childRstPath.LastIndexOf(':');
                                        if (index >= 0)
                                            childRstPath = childRstPath.Remove(index);
                                    }
                                    // A stripped entry that starts with the child's path makes the
                                    // child Indeterminate. On an exact match the child becomes
                                    // Checked under a root, but deeper down it is set
                                    // Indeterminate.
                                    foreach (string str in EnumRstSetiatmp)
                                    {
                                        if (str.IndexOf(childRstPath) == 0)
                                        {
                                            if (cldItem.Parent.ToString() == "My Account" || cldItem.Parent.ToString() == "My Device")
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                            else if ((cldItem.Parent.ToString() != "My Account" && cldItem.Parent.ToString() != "My Device") && (cldItem.Parent.IsChecked != CheckState.Unchecked))
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                        }
                                        if (str == childRstPath)
                                        {
                                            if (cldItem.Parent.ToString() == "My Account" || cldItem.Parent.ToString() == "My Device")
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                            }
                                            else if ((cldItem.Parent.ToString() != "My Account" && cldItem.Parent.ToString() != "My Device") && (cldItem.Parent.IsChecked != CheckState.Unchecked))
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                        }
                                    }
                                    // In the pending list an exact match gives Checked. A
                                    // containing match gives Indeterminate only if the child is
                                    // not already Checked, and below the roots only for folders.
                                    foreach (string str in TVControl.EnumRstSetTmp)
                                    {
                                        if (str == childRstPath)
                                        {
                                            if (cldItem.Parent.ToString() == "My Account" || cldItem.Parent.ToString() == "My Device")
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                            }
                                            else if ((cldItem.Parent.ToString() != "My Account" && cldItem.Parent.ToString() != "My Device") && (cldItem.Parent.IsChecked != CheckState.Unchecked))
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Checked;
                                            }
                                        }
                                        else if (str.IndexOf(childRstPath) >= 0 && ((BaseItem)e.Node.Children[i].Tag).IsChecked != CheckState.Checked)
                                        {
                                            if (cldItem.Parent.ToString() == "My Account" || cldItem.Parent.ToString() == "My Device")
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                            else if ((cldItem.Parent.ToString() != "My Account" && cldItem.Parent.ToString() != "My Device") && (cldItem.Parent.IsChecked != CheckState.Unchecked) && !cldItem.IsFile)
                                            {
                                                ((BaseItem)e.Node.Children[i].Tag).IsChecked = CheckState.Indeterminate;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                // When a column sort is active, the expanded node's children are re-sorted and the
                // tree is fully redrawn so they show in column order.
                if (sender is TreeViewAdv)
                {
                    TreeViewAdv tree = sender as TreeViewAdv;
                    if (tree.SortedColumn != null)
                    {
                        SortTreeview(e.Node, tree.SortedColumn);
                        tree.FullUpdate();
                    }
                }
            }
            catch (Exception expandEx)
            {
                // Any failure above is only traced, so a single bad child can leave later siblings
                // without updated states.
                Write_Trace("_treeView_Expanded:  " + expandEx.Message); 
            }
        }

        private void NodeUnCheck(object sender, TreeNodeAdvMouseEventArgs e)
        {
        }

        /// <summary>
        /// Handled copies loadCancelled, so clicks are reported as handled only while loading has
        /// been cancelled.
        /// </summary>
        private void NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            try
            {
                e.Handled = loadCancelled;
                if (loadCancelled) return;
            }
            catch (Exception ex)
            {
                Write_Trace("NodeMouseClick:  " + ex.Message);
            }
        }

        /// <summary>
        /// Repaints the whole form after a node check so the new check glyphs are drawn at once.
        /// </summary>
        private void NodeCheck(object sender, TreeNodeAdvMouseEventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Recursively adds up the lengths of all files under a directory. A failure at any level
        /// (for example, a folder that cannot be read) makes that level return 0, so a folder with
        /// a 100-byte file and one unreadable subfolder totals 100, while a failure at the top
        /// returns 0 for everything.
        /// </summary>
        private long GetDirectorySize(DirectoryInfo directory)
        {
            long directorySize = 0;

            try
            {
                foreach (FileInfo file in directory.GetFiles())
                {
                    directorySize += file.Length;
                }

                foreach (DirectoryInfo subDirectory in directory.GetDirectories())
                {
                    directorySize += GetDirectorySize(subDirectory);
                }

                return directorySize;
            }
            catch (Exception ex)
            {
                Write_Trace("GetDirectorySize: " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// On a Space key release, reads the selected node's current check state and brings the
        /// backup or restore lists into line with it.
        /// </summary>
        private void _treeView_KeyUp(object sender, KeyEventArgs e)
        {
            TreeView.Controls.Tree.TreeViewAdv tree = sender as TreeView.Controls.Tree.TreeViewAdv;
            if (tree.Name != "_treeViewRemote")
            {
                // The key is matched by its enum name text "Space".
                if (e.KeyCode.ToString() == "Space")
                {
                    try
                    {
                        if (tree._hotControl != null)
                        {
                            var hotNode = tree._hotControl.ToString();
                        }
                        if (tree.SelectedNode == null) return;
               
                        BaseItem nodedata = (BaseItem)tree.SelectedNode.Tag;
                        // The "My Local" root cannot stay checked from the keyboard: it is reset
                        // to Unchecked and the handler stops without touching any list.
                        if ((tree.SelectedNode.Tag.ToString() == "My Local") && (nodedata.IsChecked == CheckState.Checked))
                        {
                            nodedata.IsChecked = CheckState.Unchecked;
                            return;
                        }
                           
                        this.Refresh();
                        // Expanding and then collapsing the checked drive node raises the Expanded
                        // handler above, which reapplies its children's check states.
                        if ((TVControl.nodeRefDrive != null && TVControl.nodeRefDrive.Tag != null) && (tree.SelectedNode.Tag.ToString() == TVControl.nodeRefDrive.Tag.ToString()) && (nodedata.IsChecked == CheckState.Checked))
                        {
                            var node1 = TVControl.nodeRefDrive;
                            node1.Expand();
                            node1.Collapse();
                        }
                        // Unchecking a node drops its pending "name\\" entry, for example "Docs\\"
                        // for node "Docs".
                        if ((nodedata.IsChecked == CheckState.Unchecked) && TVControl.EnumBkupSetTmp.Contains(nodedata.ToString() + "\\"))
                            TVControl.EnumBkupSetTmp.Remove(nodedata.ToString() + "\\"); 

                        // If any non-empty EnumMyFilesSet entry appears in an unchecked node's
                        // path and the drive node's text starts that path, the drive node is set
                        // to Indeterminate. A path shorter than the drive text makes Substring
                        // throw, and the catch handles it.
                        for (int i = 0; i < TVControl.EnumMyFilesSet.Count; i++)
                        {
                            string nodePath = nodedata.ItemPath.ToString();
                            if (nodePath.Contains(TVControl.EnumMyFilesSet[i]) && TVControl.EnumMyFilesSet[i].Length > 0)
                            {
                                if (nodedata.IsChecked == CheckState.Unchecked)
                                {
                                    if (TVControl.nodeRefDrive != null && TVControl.nodeRefDrive.Tag != null && TVControl.nodeRefDrive.ToString() == nodePath.Substring(0, TVControl.nodeRefDrive.ToString().Length))
                                        ((BaseItem)TVControl.nodeRefDrive.Tag).IsChecked = CheckState.Indeterminate;
                                }
                            }
                        }

                        // Only expanded folders have visible children whose checks need
                        // refreshing.
                        if (!(tree.SelectedNode.IsLeaf) && tree.SelectedNode.IsExpanded)
                        {
                            TVControl.RefreshColChildChecks(tree.SelectedNode);
                        }
                        // On uncheck, every node in EnumNodeRefPathSet whose text contains the
                        // node's key ("Docs\\" or "C:\\") copies the Unchecked state and refreshes
                        // its own children.
                        if (nodedata.IsChecked == CheckState.Unchecked)
                        {
                            string tempStr = "";
                            if (tree.SelectedNode.ToString().Length > 1)
                                tempStr = tree.SelectedNode.ToString() + "\\";
                            else
                                tempStr = tree.SelectedNode.ToString() + ":\\";

                            for (int i = 0; i < TVControl.EnumNodeRefPathSet.Count; i++)
                            {
                                if (TVControl.EnumNodeRefPathSet[i].ToString().Contains(tempStr))
                                {
                                    ((BaseItem)TVControl.EnumNodeRefPathSet[i].Tag).IsChecked = nodedata.IsChecked;
                                    TVControl.RefreshColChildChecks(TVControl.EnumNodeRefPathSet[i]);
                                }
                            }
                        }
                        TVControl.ParentCheck(tree.SelectedNode);

                        // Traversal starts at the first child of the first root node; an empty
                        // tree throws here and is caught.
                        TreeView.Controls.Tree.TreeNodeAdv miniFileNode = tree.Root.Children[0].Children[0];
                        BaseItem idata = (BaseItem)miniFileNode.Tag;
                        // The saved list is cleared before traversal rebuilds it from the current
                        // check states, otherwise stale paths would remain; Distinct then drops
                        // duplicates the traversal may add.
                        TVControl.EnumBkupSet.Clear();
                        TVControl.TraverseColTreeForBkSetSmart(miniFileNode, tree.SelectedNode, ref TVControl.EnumBkupSet, ref TVControl.EnumBkupSetTmp);
                        TVControl.ParentCheck(miniFileNode);
                        TVControl.EnumBkupSet = TVControl.EnumBkupSet.Distinct().ToList();
                        // When the drive node's own text is in the rebuilt set, any "entry\\"
                        // paths from EnumMyFilesSet are removed from it.
                        if (TVControl.nodeRefDrive != null && TVControl.EnumBkupSet.Contains(TVControl.nodeRefDrive.ToString()))
                        {
                            foreach (string ss in TVControl.EnumMyFilesSet)
                            {
                                if (TVControl.EnumBkupSet.Contains(ss + "\\"))
                                {
                                    TVControl.EnumBkupSet.Remove(ss + "\\");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Write_Trace("treeview keyup:  " + ex.Message);
                    }
                }
            }
            else if (tree.Name == "_treeViewRemote")
            {
                if (e.KeyCode.ToString() == "Space")
                {
                    try
                    {
                        // The remote branch calls ShowHideVisualImg(false, "restore", false)
                        // before any check handling.
                        ShowHideVisualImg(false, "restore", false);
                        if (tree._hotControl != null)
                        {
                            var hotNode = tree._hotControl.ToString();
                        }
                        if (_treeView_Remote.SelectedNode == null) return;

                        BaseItem nodedata = (BaseItem)_treeView_Remote.SelectedNode.Tag;

                        // The "My Account" root cannot stay checked from the keyboard; it is reset
                        // and the handler stops.
                        if ((_treeView_Remote.SelectedNode.Tag.ToString() == "My Account") && (nodedata.IsChecked == CheckState.Checked))
                        {
                            nodedata.IsChecked = CheckState.Unchecked;
                            return;
                        }
                        // Normalizes the selected path in the same way as the expand handler, for
                        // example file "Docs\\a.txt:2048" becomes "/Docs/a.txt".
                        string sItem = "";
                        sItem = nodedata.ItemPath.Replace('\\', '/');
                        if (!sItem.StartsWith("/"))
                        {
                            sItem = "/" + sItem;
                        }
                        if (!nodedata.IsFile && !sItem.EndsWith("/"))
                        {
                            sItem += "/";
                        }
                        if (nodedata.IsFile)
                        {
                            int index = sItem.LastIndexOf(':');
                            if (index >= 0)
                                sItem = sItem.Remove(index);
                        }
                        

                        // The pending list is replaced by the saved entries that contain no colon,
                        // which drops every entry carrying a size suffix.
                        TVControl.EnumRstSetTmp = TVControl.EnumRstSet.Where(s => !s.Contains(":")).Distinct().ToList();
                        if ((nodedata.IsChecked == CheckState.Unchecked) && (TVControl.EnumRstSetTmp != null && TVControl.EnumRstSetTmp.Count > 0))
                        {
                            // On uncheck, the saved entry that CompareString pairs with sItem is
                            // removed from the pending list. Then any pending entry found inside
                            // sItem is removed too, so "/Docs/Work/" removes both "/Docs/" and
                            // "/Docs/Work/".
                            string result = TVControl.EnumRstSet.FirstOrDefault(s => s.Equals(CompareString(s, sItem)));
                            TVControl.EnumRstSetTmp.Remove(result);
                            // The loop runs over a copy because removing from a List while
                            // iterating it with foreach throws.
                            foreach (string ss in new List<string>(TVControl.EnumRstSetTmp))
                            {
                                if (sItem.IndexOf(ss) >= 0)
                                    TVControl.EnumRstSetTmp.Remove(ss);
                            }
                        }
                        if (!_treeView_Remote.SelectedNode.IsLeaf && _treeView_Remote.SelectedNode.IsExpanded)
                        {
                            TVControl.RefreshColChildChecks(_treeView_Remote.SelectedNode);
                        }
                        // ParentCheck runs for the selected node of both _treeView_Remote and the
                        // sender tree.
                        TVControl.ParentCheck(_treeView_Remote.SelectedNode);
                        TVControl.ParentCheck(tree.SelectedNode);
                        // When both the node and its parent are checked, pending entries that
                        // contain the parent's path are dropped. For example, parent "Docs" yields
                        // "/Docs/", which removes "/Docs/" and "/Docs/a.txt".
                        if (nodedata.IsChecked == CheckState.Checked && nodedata.Parent.IsChecked == CheckState.Checked)
                        {
                            string ParentItemPathWin = nodedata.Parent.ItemPath.Replace('\\', '/');
                            if (!ParentItemPathWin.StartsWith("/"))
                            {
                                ParentItemPathWin = "/" + ParentItemPathWin;
                            }
                            if (!ParentItemPathWin.EndsWith("/"))
                            {
                                ParentItemPathWin += "/";
                            }
                            if (TVControl.EnumRstSetTmp != null && TVControl.EnumRstSetTmp.Count > 0)
                            {
                                // A copy is iterated so entries can be removed from the original
                                // list.
                                foreach (string str in new List<string>(TVControl.EnumRstSetTmp))
                                {
                                    if (str.IndexOf(ParentItemPathWin) >= 0)
                                    {
                                        TVControl.EnumRstSetTmp.Remove(str);
                                    }
                                }
                            }
                        }

                        // The restore set is rebuilt, saved and shown only when the first root has
                        // at least one child.
                        if (_treeView_Remote.Root.Children[0].Children.Count > 0)
                        {
                            TreeView.Controls.Tree.TreeNodeAdv root = _treeView_Remote.Root.Children[0].Children[0];
                            BaseItem data = (BaseItem)root.Tag;
                            // The saved list is cleared before traversal rebuilds it from the
                            // tree's check states.
                            TVControl.EnumRstSet.Clear();
                            TVControl.TraverseColTreeForBkSetSmart(root, tree.SelectedNode, ref TVControl.EnumRstSet, ref TVControl.EnumRstSetTmp);
                            TVControl.ParentCheck(root);
                            // The temporary list gets its own copy of the saved entries, so a
                            // later change to one is not seen through the other.
                            TVControl.EnumRstSet = TVControl.EnumRstSet.Distinct().ToList();
                            TVControl.EnumRstSetTmp = TVControl.EnumRstSet.ToList();
                            tree.Refresh();
                            // Trash and snapshot search flags are passed through only on a dedup
                            // server; otherwise both are false.
                            if (UtilDedup.Instance.IsDedupServer)
                            {

                                TVControl.SaveRestoreSet(IsLocalTreeview, this.IsTrashSearch, this.IsSnapshotSearch);
                            }
                            else
                            {
                                TVControl.SaveRestoreSet(IsLocalTreeview, false, false);
                            }

                            // Refills the restore-set list. Folders (ending in "/") are inserted
                            // at the top with image 1 and a blank size, which lists them in
                            // reverse order. Files are appended with image 0, and the size comes
                            // from the text after the last colon: "/Docs/a.txt:2048" shows path
                            // "/Docs/a.txt" with FormatSize(2048).
                            Sch_LV_Restoreset.Items.Clear();
                            foreach (string rset in TVControl.EnumRstSet)
                            {
                                if (rset.EndsWith("/"))
                                {
                                    ListViewItem lvItem = new ListViewItem(rset, 1);
                                    lvItem.SubItems.Add("");
                                    lvItem.SubItems.Add("");
                                    Sch_LV_Restoreset.Items.Insert(0, lvItem);
                                }
                                else
                                {
                                    string fsize = string.Empty;
                                    string fpath = rset;
                                    int index = fpath.LastIndexOf(':');
                                    if (index >= 0)
                                    {
                                        string strSize = fpath.Substring(index + 1);
                                        fsize = Util.FormatSize(Int64.Parse(Util.ConvertToType("int64", strSize)));
                                        fpath = fpath.Remove(index);
                                    }
                                    ListViewItem lvItem = new ListViewItem(fpath, 0);
                                    lvItem.SubItems.Add(fsize);
                                    lvItem.SubItems.Add("");
                                    Sch_LV_Restoreset.Items.Add(lvItem);
                                }
                            }
                            // The watermark label is shown only while the list is empty.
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
                    catch (Exception ex)
                    {
                        Write_Trace("treeViewRemote keyup:  " + ex.Message);
                    }
                }
            }
            return;
        }
    }
}
