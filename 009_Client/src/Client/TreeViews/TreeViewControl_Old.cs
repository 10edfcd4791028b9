// <summary>Tree View Control_Old for filling up data in online backup set and restore set creation</summary>
namespace Client.TreeViews
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using Client.Forms;
    using Client.Utility;
    using IDComponent;
    using IDComponent.Utility;
    using TreeView.Controls.Tree;
    using Application = System.Windows.Forms.Application;
    using CheckState = System.Windows.Forms.CheckState;

    /// <summary>
    /// Tree View Control_Old for filling up data in online backup set and restore set creation
    /// </summary>
    public class TreeViewControl_Old
    {
        /// <summary>
        /// RESOURCE COMMON FOLDER
        /// </summary>
        private string IBCOMMON = string.Empty;

        /// <summary>
        /// The enum backup set
        /// </summary>
        public List<string> EnumBkupSet = new List<string>();

        /// <summary>
        /// The enum backup set temporary
        /// </summary>
        public List<string> EnumBkupSetTmp = new List<string>();

        /// <summary>
        /// The enum reference path set
        /// </summary>
        public List<string> EnumRefPathSet = new List<string>();

        /// <summary>
        /// LIST OF MY FILES
        /// </summary>
        public List<string> EnumMyFilesSet = new List<string>();

        /// <summary>
        /// The enum retrieve set
        /// </summary>
        public List<string> EnumRstSet = new List<string>();

        /// <summary>
        /// The enum RST set temporary
        /// </summary>
        public List<string> EnumRstSetTmp = new List<string>();

        /// <summary>
        /// The enum RST set size
        /// </summary>
        public List<string> EnumRstSetSize = new List<string>();

        /// <summary>
        /// The delete list
        /// </summary>
        public Dictionary<string, List<string>> deleteList_Restore = new Dictionary<string, List<string>>();

        /// <summary>
        /// The deletelist
        /// </summary>
        private List<string> deletelist = new List<string>();

        /// <summary>
        /// The enum reference node set
        /// </summary>
        public List<TreeView.Controls.Tree.TreeNodeAdv> EnumNodeRefPathSet = new List<TreeView.Controls.Tree.TreeNodeAdv>();

        /// <summary>
        /// The node reference drive
        /// </summary>
        public TreeView.Controls.Tree.TreeNodeAdv nodeRefDrive;

        /// <summary>
        /// The login
        /// </summary>
        private bool bLogin;

        /// <summary>
        /// The nglobal
        /// </summary>
        private int nglobal;

        /// <summary>
        /// The l unique count
        /// </summary>
        private long nLUniqueCount;

        /// <summary>
        /// Check for Sync user
        /// </summary>
        private bool IBSYNC_USER = true;

        /// <summary>
        /// The maximum path
        /// </summary>
        public const int MAX_PATH = 260;

        /// <summary>
        /// The maximum alternate
        /// </summary>
        public const int MAX_ALTERNATE = 14;

        /// <summary>
        /// The file attribute directory
        /// </summary>
        public const int FILE_ATTRIBUTE_DIRECTORY = 0x00000010;

        /// <summary>
        /// The invali d_ handl e_ value
        /// </summary>
        private IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// The temporary node
        /// </summary>
        private Node tmpNode;

        /// <summary>
        /// The output outlook export path
        /// </summary>
        private string sOutlookExpPath;

        /// <summary>
        /// The output outlook path
        /// </summary>
        private string sOutlookPath;

        /// <summary>
        /// The application versioning
        /// </summary>
        private int BRIVEDOR_APPLICATION;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeViewControl_Old" /> class.
        /// </summary>
        public TreeViewControl_Old()
        {
            // Loads the "IBCOMMON" resource once per instance; SaveRestoreSet uses it as the
            // folder name between the application path and the user name when it builds the
            // restore-set file paths.
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /// <summary>
        /// Structure for Reading Files
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WIN32_FIND_DATA
        {
            /// <summary>
            /// The file attributes
            /// </summary>
            public FileAttributes dwFileAttributes;

            /// <summary>
            /// The creation time
            /// </summary>
            public System.Runtime.InteropServices.FILETIME ftCreationTime;

            /// <summary>
            /// The last access time
            /// </summary>
            public System.Runtime.InteropServices.FILETIME ftLastAccessTime;

            /// <summary>
            /// The last write time
            /// </summary>
            public System.Runtime.InteropServices.FILETIME ftLastWriteTime;

            /// <summary>
            /// The file size high
            /// </summary>
            public uint nFileSizeHigh;

            /// <summary>
            /// The file size low
            /// </summary>
            public uint nFileSizeLow; // This will hold the size in bytes.

            /// <summary>
            /// The d wreserved0
            /// </summary>
            public uint dwReserved0;

            /// <summary>
            /// The d wreserved1
            /// </summary>
            public uint dwReserved1;

            /// <summary>
            /// The c file name
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string cFileName;

            /// <summary>
            /// The c alternate
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ALTERNATE)]
            public string cAlternate;
        }

        /// <summary>
        /// Searches the open file.
        /// </summary>
        /// <param name="lpFileName">Name of the lp file.</param>
        /// <param name="lpFindFileData">The lp find file data.</param>
        /// <returns>IntPtr</returns>
        [DllImportAttribute("kernel32", EntryPoint = "FindFirstFile", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern IntPtr FindFirstFile(string lpFileName, out TreeViewControl_Old.WIN32_FIND_DATA lpFindFileData);

        /// <summary>
        /// Finds the next file.
        /// </summary>
        /// <param name="hFindFile">The h find file.</param>
        /// <param name="lpFindFileData">The lp find file data.</param>
        /// <returns>FILE OS</returns>
        [DllImportAttribute("kernel32", EntryPoint = "FindNextFile", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern bool FindNextFile(IntPtr hFindFile, out TreeViewControl_Old.WIN32_FIND_DATA lpFindFileData);

        /// <summary>
        /// Finds the close.
        /// </summary>
        /// <param name="hFindFile">The h find file.</param>
        /// <returns>FILE OS CLOSE</returns>
        [DllImportAttribute("kernel32.dll", EntryPoint = "FindClose", SetLastError = true)]
        public static extern bool FindClose(IntPtr hFindFile);

        /// <summary>
        /// Gets the file attributes.
        /// </summary>
        /// <param name="lpFileName">Name of the lp file.</param>
        /// <returns>FILE ATTRIBUTES</returns>
        [DllImportAttribute("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int GetFileAttributes(string lpFileName);

        /// <summary>
        /// Gets the private profile string.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <param name="key">The key.</param>
        /// <param name="def">The definition.</param>
        /// <param name="retVal">The ret value.</param>
        /// <param name="size">The size.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns>Profile</returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// POPULATE LOCAL TREE VIEW FOR BACKUP
        /// </summary>
        /// <param name="TreeView">The tree view.</param>
        /// <param name="bDoNotAddFile">if set to <c>true</c> [b do not add file].</param>
        /// <param name="bExchnageRestore">if set to <c>true</c> [b exchnage restore].</param>
        /// <param name="bOnlyFixedDrive">if set to <c>true</c> [b only fixed drive].</param>
        public void PopulateLocalTreeView(TreeView.Controls.Tree.Node TreeView, bool bDoNotAddFile, bool bExchnageRestore, bool bOnlyFixedDrive)
        {
            // Any exception while building the drive roots is written to the trace log and
            // swallowed, so callers always get control back. The tree may then hold only the
            // drives added before the failure.
            try
            {
                // Only the TreeView node is used to build the roots; one child node is added per
                // logical drive. The three flags are passed through unchanged.
                this.setLocalColTreeRoot(TreeView, bDoNotAddFile, bExchnageRestore, bOnlyFixedDrive);
            }
            catch (Exception _Exception)
            {
                // Logs the full exception text, stack trace included, not just the message.
                this.Write_Trace("Failed in PopulateLocalTreeView.Reason: " + _Exception.ToString());
            }
        }

        /// <summary>
        /// Deletes the tree nodes.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        /// <param name="ForListingOnly">if set to <c>true</c> [for listing only].</param>
        /// <returns>Delete list</returns>
        public List<string> DeleteTreeNodes(TreeView.Controls.Tree.TreeNodeAdv SelNode, bool ForListingOnly)
        {
            // Checked nodes are gathered here and detached only after the sibling walk ends.
            // Removing them during the walk would change the sibling chain that NextNode follows.
            List<TreeView.Controls.Tree.TreeNodeAdv> listChild = new List<TreeView.Controls.Tree.TreeNodeAdv>();
            string itemPath = "";
            // Keeps the node the caller passed in, because SelNode is moved through siblings and
            // children below. The root-label case at the end lists this original node's children.
            TreeView.Controls.Tree.TreeNodeAdv SelNodetmp = SelNode;
            BaseItem Tag;
            BaseItem ChildTag;

            try
            {
                if (SelNode != null)
                {
                    // When the walk starts on one of the three named root labels, it moves to the
                    // label's first child. A label with no children clears the shared list and
                    // returns it empty.
                    if (SelNode.ToString() == "My Account" || SelNode.ToString() == "My Device" || SelNode.ToString() == "My Trash")
                    {
                        if (SelNode.Children.Count != 0)
                        {
                            if (SelNode.Children[0] != null)
                            {
                                SelNode = SelNode.Children[0];
                            }
                            else
                            {
                                // Returns the shared list as it stands, without clearing it.
                                // Entries from earlier calls are still in it.
                                return this.deletelist;
                            }
                        }
                        else
                        {
                            // Clearing here is the only place the shared deletelist field is
                            // emptied. On every other path, entries build up across calls.
                            this.deletelist.Clear();
                            return this.deletelist;
                        }
                    }

                    // Visits SelNode and then each following sibling in order, until NextNode
                    // returns null.
                    do
                    {
                        // The Tag must be a BaseItem. Any other Tag type throws an
                        // InvalidCastException, and the catch returns whatever the list holds at
                        // that point.
                        Tag = (BaseItem)SelNode.Tag;
                        if (Tag.IsChecked == CheckState.Checked)
                        {
                            // In listing mode, checked items are only recorded as paths and the
                            // tree is left as it is. Otherwise the node is queued for removal from
                            // its parent.
                            if (ForListingOnly)
                            {
                                itemPath = @"/" + Tag.ItemPath;

                                if (SelNode.IsLeaf == false)
                                {
                                    itemPath += @"/";
                                }

                                // Files get a leading backslash, and folders get one on each side.
                                // For example, ItemPath "Docs\a.txt" gives "\Docs\a.txt", and
                                // folder "Docs" gives "\Docs\".
                                if (Tag.IsFile == true)
                                {
                                    this.deletelist.Add(@"\" + Tag.ItemPath);
                                }
                                else
                                {
                                    this.deletelist.Add(@"\" + Tag.ItemPath + @"\");
                                }
                            }
                            else
                            {
                                // Only the checked node itself is queued. Its descendants leave
                                // the tree with it when it is detached.
                                listChild.Add(SelNode);
                            }
                        }
                        else if (Tag.IsChecked == CheckState.Indeterminate)
                        {
                            // For a partly checked node, only its direct children are checked
                            // here. Checked children are recorded or queued, and partly checked
                            // children are handed to a recursive call that works on the same
                            // deletelist field.
                            var cnt = SelNode.Children.Count;

                            for (int i = 0; i < cnt; i++)
                            {
                                ChildTag = (BaseItem)SelNode.Children[i].Tag;
                                if (ChildTag.IsChecked == CheckState.Indeterminate)
                                {
                                    // The recursive call's return value is dropped; its results
                                    // reach the caller only through the shared list. It also walks
                                    // that child's later siblings, so some paths can be added
                                    // twice. The Distinct at the end removes those repeats.
                                    this.DeleteTreeNodes(SelNode.Children[i], ForListingOnly);
                                }
                                if (ChildTag.IsChecked == CheckState.Checked)
                                {
                                    if (ForListingOnly)
                                    {
                                        if (ChildTag.IsFile == true)
                                        {
                                            this.deletelist.Add(@"\" + ChildTag.ItemPath);
                                        }
                                        else
                                        {
                                            this.deletelist.Add(@"\" + ChildTag.ItemPath + @"\");
                                        }
                                    }
                                    else
                                    {
                                        // Checked children of a partly checked node are queued
                                        // like top-level checked nodes. Removal waits until after
                                        // the walk.
                                        listChild.Add(SelNode.Children[i]);
                                    }
                                }
                            }
                        }

                        // Moving to the next sibling is what lets one call cover a whole level of
                        // the tree.
                        SelNode = SelNode.NextNode;
                    }
                    while (SelNode != null);

                    // Removal runs only in non-listing mode and only when something was queued.
                    // Each node is taken out of its own parent's Children collection.
                    if (!ForListingOnly && listChild.Count > 0)
                    {
                        foreach (TreeView.Controls.Tree.TreeNodeAdv s in listChild)
                        {
                            // s.Parent must be set. Queued nodes came from a sibling walk under a
                            // parent, so they have one.
                            s.Parent.Children.Remove(s);
                        }
                    }
                }

                // If the only collected path is one of the three root labels, with backslashes
                // trimmed off, it is replaced by one entry per child of the original start node.
                // For example, a list holding just "\My Device\" is expanded this way.
                if ((this.deletelist.Count == 1 && this.deletelist[0].Trim(new char[] { '\\' }) == "My Account")
               || (this.deletelist.Count == 1 && this.deletelist[0].Trim(new char[] { '\\' }) == "My Device")
                || (this.deletelist.Count == 1 && this.deletelist[0].Trim(new char[] { '\\' }) == "My Trash"))
                {
                    this.deletelist.Clear();
                    for (int i = 0; i < SelNodetmp.Children.Count; i++)
                    {
                        // The format of each entry depends on UserDetails.IDRIVEAPPLICATION. For
                        // the values 1 and 4 the child's Tag text is used as is; for any other
                        // value the child's text is wrapped in backslashes.
                        if (UserDetails.IDRIVEAPPLICATION == 1 || UserDetails.IDRIVEAPPLICATION == 4)
                        {
                            this.deletelist.Add(SelNodetmp.Children[i].Tag.ToString());
                        }
                        else
                        {
                            this.deletelist.Add(@"\" + SelNodetmp.Children[i].ToString() + @"\");
                        }
                    }
                }

                // Returns a de-duplicated copy. The deletelist field itself still holds any
                // repeats and keeps its entries for the next call.
                return this.deletelist.Distinct().ToList();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here, not the stack trace.
                this.Write_Trace("DeleteTreeNodes" + ex.Message);
                // On failure the caller receives the raw shared list, which may still contain
                // duplicates.
                return this.deletelist;
            }
        }

        /// <summary>
        /// Unchecks all.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        public void UnCheckAll(TreeView.Controls.Tree.TreeNodeAdv SelNode)
        {
            // Exceptions are traced and swallowed, so a bad Tag partway through leaves the
            // remaining nodes checked.
            try
            {
                // A null start node means nothing is done.
                if (SelNode != null)
                {
                    do
                    {
                        // Nodes that are already unchecked are skipped along with their whole
                        // subtree. Only checked and partly checked branches are walked.
                        BaseItem Tag = (BaseItem)SelNode.Tag;
                        BaseItem ChildTag;
                        // For a checked node, the node is cleared first and then each checked
                        // child is cleared through a recursive call.
                        if (Tag.IsChecked == CheckState.Checked)
                        {
                            Tag.IsChecked = CheckState.Unchecked;

                            for (int i = 0; i < SelNode.Children.Count; i++)
                            {
                                ChildTag = (BaseItem)SelNode.Children[i].Tag;
                                if (ChildTag.IsChecked == CheckState.Checked)
                                {
                                    // The recursive call also walks this child's following
                                    // siblings. Any checked later siblings are cleared there as
                                    // well.
                                    this.UnCheckAll(SelNode.Children[i]);
                                    ChildTag.IsChecked = CheckState.Unchecked;
                                }
                            }
                        }
                        else if (Tag.IsChecked == CheckState.Indeterminate)
                        {
                            // For a partly checked node, both partly checked and checked children
                            // are cleared. The node itself is unchecked only after all its
                            // children have been handled.
                            for (int i = 0; i < SelNode.Children.Count; i++)
                            {
                                ChildTag = (BaseItem)SelNode.Children[i].Tag;
                                if (ChildTag.IsChecked == CheckState.Indeterminate)
                                {
                                    this.UnCheckAll(SelNode.Children[i]);
                                    ChildTag.IsChecked = CheckState.Unchecked;
                                }

                                // A child already set to Unchecked by the branch above no longer
                                // matches this test, so each child is cleared at most once in this
                                // loop.
                                if (ChildTag.IsChecked == CheckState.Checked)
                                {
                                    this.UnCheckAll(SelNode.Children[i]);
                                    ChildTag.IsChecked = CheckState.Unchecked;
                                }
                            }

                            // Clearing the parent last keeps its Indeterminate state in place
                            // while the children are being visited.
                            Tag.IsChecked = CheckState.Unchecked;
                        }

                        SelNode = SelNode.NextNode;
                    }
                    while (SelNode != null);
                }
            }
            catch (Exception ex)
            {
                // Logged under the "DeleteTreeNodes" label with only the message, so entries from
                // the two methods look alike in the trace.
                this.Write_Trace("DeleteTreeNodes" + ex.Message);
            }
        }

        /// <summary>
        /// Set local col tree root.
        /// </summary>
        /// <param name="TreeView">The tree view.</param>
        /// <param name="bDoNotAddFile">if set to <c>true</c> [b do not add file].</param>
        /// <param name="bExchnageRestore">if set to <c>true</c> [b exchnage restore].</param>
        /// <param name="bOnlyFixedDrive">if set to <c>true</c> [b only fixed drive].</param>
        private void setLocalColTreeRoot(TreeView.Controls.Tree.Node TreeView, bool bDoNotAddFile, bool bExchnageRestore, bool bOnlyFixedDrive)
        {
            // Failures are traced and swallowed, so some drives may be missing after an error.
            try
            {
                Node LocalRootNode;
                // Environment.GetLogicalDrives returns root strings such as "C:\". Each one
                // becomes a top-level node, in the order the system returns them.
                foreach (string sDrive in Environment.GetLogicalDrives())
                {
                    LocalRootNode = new Node(sDrive);
                    TreeView.Nodes.Add(LocalRootNode);
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("Failed in SetLocalColTreeRoot.Reason: " + _Exception.ToString());
            }
        }

        /// <summary>
        /// Gets the child contents for backup.
        /// </summary>
        /// <param name="ParentNode">The parent node.</param>
        private void GetChildContent(TreeView.Controls.Tree.Node ParentNode)
        {
            // Subfolders are added before files, so folders appear above files under the parent.
            // Each child node's text is the full path returned by the Directory API.
            try
            {
                // Get Sub directories
                foreach (string SubDir in Directory.GetDirectories(ParentNode.ToString()))
                {
                    // The tmpNode field is overwritten for every entry, so afterwards it holds
                    // only the last node that was created.
                    this.tmpNode = new Node(SubDir);
                    ParentNode.Nodes.Add(this.tmpNode);
                }

                // Get Child Files
                foreach (string File in Directory.GetFiles(ParentNode.ToString()))
                {
                    // Files are listed only after all subfolders have been added. An error while
                    // listing files keeps the subfolders already added.
                    this.tmpNode = new Node(File);
                    ParentNode.Nodes.Add(this.tmpNode);
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("Failed in GetChildContent.Reason: " + _Exception.ToString());
            }
        }

        /// <summary>
        /// STRIPS THE NULL.
        /// </summary>
        /// <param name="WhatStr">The what string.</param>
        /// <param name="bFlag">if set to <c>true</c> [b flag].</param>
        /// <returns>CLEAN UTF8 Character</returns>
        public string StripNull(string WhatStr, bool bFlag)
        {
            // Cuts the string at the first carriage return and then at the first null character.
            // For example, "abc\r\n" gives "abc", and "abc\0\0" gives "abc".
            try
            {
                int iIndex;
                string sTemp;

                if (bFlag)
                {
                    iIndex = WhatStr.IndexOf('\r');

                    // The test is greater than zero, so a carriage return at index 0 does not cut
                    // anything. "\rabc" is kept whole.
                    if (iIndex > 0)
                    {
                        sTemp = WhatStr.Substring(0, iIndex);
                    }
                    else
                    {
                        sTemp = WhatStr;
                    }

                    iIndex = sTemp.IndexOf('\0');
                    // The same rule applies to the null character. A string that starts with '\0'
                    // comes back unchanged.
                    if (iIndex > 0)
                    {
                        return sTemp.Substring(0, iIndex);
                    }

                    return sTemp;
                }
                else
                {
                    // Applies the same carriage-return and null-character cuts as the branch
                    // above, in the same order.
                    iIndex = WhatStr.IndexOf('\r');

                    if (iIndex > 0)
                    {
                        sTemp = WhatStr.Substring(0, iIndex);
                    }
                    else
                    {
                        sTemp = WhatStr;
                    }

                    iIndex = sTemp.IndexOf('\0');

                    if (iIndex > 0)
                    {
                        return sTemp.Substring(0, iIndex);
                    }

                    return sTemp;
                }
            }
            catch (Exception _Exception)
            {
                // A null input throws at IndexOf. It is logged here, and the method returns an
                // empty string.
                this.Write_Trace("Failed in TVControl Stripnull.Reason: " + _Exception.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Checks the nodes.
        /// </summary>
        /// <returns>TRUE/FALSE</returns>
        public bool Checknodes()
        {
            // bFlag decides for each entry whether it stays in EnumBkupSetTmp (true) or is removed
            // (false).
            bool bFlag = false;
            // Finder starts out equal to the invalid-handle value, so the catch and close logic
            // can tell whether a real search handle is open.
            IntPtr Finder = new IntPtr(INVALID_HANDLE_VALUE.ToInt64());
            WIN32_FIND_DATA ffd;
            string sFileSpec = string.Empty;

            // kk is the read position. It only moves forward when an entry is kept, because a
            // removal shifts the next entry into slot kk.
            int kk = 0;

            string str2;

            // An empty list returns false. For any non-empty list the method returns true after
            // pruning, whatever was removed.
            if (this.EnumBkupSetTmp.Count <= 0)
            {
                return false;
            }

            do
            {
                str2 = this.EnumBkupSetTmp[kk];
                try
                {
                    // A bare drive letter is turned into its root. "C" becomes "C:\".
                    if (str2.Length == 1)
                    {
                        str2 += ":\\";
                    }

                    // Folder entries become a wildcard search with a trailing null character, so
                    // "C:\Data\" becomes "C:\Data\*.*\0". File entries are searched by their exact
                    // path.
                    if (str2.EndsWith(@"\"))
                    {
                        sFileSpec = str2 + @"*.*" + "\0";
                    }
                    else
                    {
                        sFileSpec = str2;
                    }

                    string str3 = string.Empty;
                    // Takes the first three characters as the drive root, such as "C:\". Entries
                    // shorter than three characters throw here, land in the catch, and are
                    // removed.
                    str3 = str2.Substring(0, 3);

                    // Only entries on drives that are currently present are probed. Entries on
                    // other drives are kept without any search.
                    if (Environment.GetLogicalDrives().Contains(str3))
                    {
                        // Specs longer than 240 characters get the "\\?\" prefix. With the Unicode
                        // FindFirstFile, that prefix lets a path go past the 260-character
                        // MAX_PATH limit.
                        if (sFileSpec.Length > 240)
                        {
                            Finder = FindFirstFile(@"\\?\" + sFileSpec, out ffd);
                        }
                        else
                        {
                            Finder = FindFirstFile(sFileSpec, out ffd);
                        }

                        // Both outcomes keep the entry. A failed search leaves nothing to close; a
                        // successful one has its handle closed at once, and Finder is reset.
                        if (Finder == this.INVALID_HANDLE_VALUE)
                        {
                            bFlag = true;
                        }
                        else
                        {
                            FindClose(Finder);
                            Finder = this.INVALID_HANDLE_VALUE;
                            bFlag = true;
                        }
                    }
                    else
                    {
                        bFlag = true;
                    }
                }
                catch
                {
                    // Any exception in the probe marks the entry for removal.
                    bFlag = false;
                    if (Finder == this.INVALID_HANDLE_VALUE)
                    {
                        FindClose(Finder);
                        Finder = this.INVALID_HANDLE_VALUE;
                    }
                }

                // Remove works by value, so it drops the first entry equal to str. kk stays put,
                // and the entry that moved into its slot is checked next.
                if (!bFlag)
                {
                    this.EnumBkupSetTmp.Remove(str2);
                }
                else
                {
                    kk++;
                }
            }
            while (kk < this.EnumBkupSetTmp.Count);

            // Returns true whenever the list was non-empty on entry.
            return true;
        }

        #region File Traversal For bEnable backup.

        /// <summary>
        /// BACKUP Bk set.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        /// <param name="EnumSet">The enum set.</param>
        /// <param name="EnumTempSet">The enum temporary set.</param>
        public void TraverseColtree(TreeView.Controls.Tree.TreeNodeAdv SelNode, ref List<string> EnumSet, ref List<string> EnumTempSet)
        {
            // Errors are traced and swallowed. An exception at any node ends the walk for that
            // node's remaining siblings.
            try
            {
                BaseItem Tag, ChildTag;

                // Looks up the open form named "Main_UI". If it is not open, MainUI is null and
                // the exclusion step below throws into the catch.
                Main_UI MainUI = ((Main_UI)Application.OpenForms["Main_UI"]);
                GlobalOperation globalObj = new GlobalOperation();
                new Util(globalObj.sAppPath, globalObj.sEXEPath);

                if (SelNode != null)
                {
                    // Checknodes prunes the EnumBkupSetTmp field, not the EnumTempSet argument,
                    // unless the caller passed that same list.
                    this.Checknodes();
                    do
                    {
                        Tag = (BaseItem)SelNode.Tag;
                        // Unchecked nodes get their check state back from the saved EnumTempSet.
                        // This is how a reloaded tree shows an earlier selection.
                        if (Tag.IsChecked == CheckState.Unchecked)
                        {
                            string temp = string.Empty;

                            // Builds the lookup key. A name longer than one character gets a
                            // trailing backslash, and a single drive letter gets ":\". So "C"
                            // gives "C:\" and "C:\Users" gives "C:\Users\".
                            if (Tag.ToString().Length > 1)
                            {
                                temp = Tag.ToString() + @"\";
                            }
                            else
                            {
                                temp = Tag.ToString() + @":\";
                            }

                            int flagchecked = 0;

                            foreach (string tmp in EnumTempSet)
                            {
                                // An entry containing the key anywhere marks the node partly
                                // checked, and an exact match marks it checked. Each entry
                                // overwrites the result of the one before, so a later substring
                                // match can turn Checked back into Indeterminate.
                                if (tmp.IndexOf(temp) >= 0)
                                {
                                    flagchecked = 1;
                                    Tag.IsChecked = CheckState.Indeterminate;
                                }

                                if (tmp == temp || tmp + @"\" == temp)
                                {
                                    flagchecked = 1;
                                    Tag.IsChecked = CheckState.Checked;
                                }
                            }

                            if (Tag.IsChecked == CheckState.Checked && flagchecked == 0)
                            {
                                Tag.IsChecked = CheckState.Unchecked;
                            }

                            // A second pass restores Checked for exact matches, whatever order the
                            // entries came in. For example, key "C:\Data\" matches the entry
                            // "C:\Data" because the entry plus "\" equals the key.
                            foreach (string tmp in EnumTempSet)
                            {
                                if (tmp == temp + @"\" || tmp + @"\" == temp)
                                {
                                    Tag.IsChecked = CheckState.Checked;
                                }
                            }

                            // Nodes listed in EnumMyFilesSet are settled by the saved entries in
                            // order, and the last entry examined decides. An entry containing the
                            // path checks the node. A shorter entry that is a prefix of the path
                            // checks it and stops the loop. Any other entry no longer than the
                            // path unchecks it.
                            if (EnumMyFilesSet.Contains(Tag.ItemPath) && EnumTempSet.Count > 0)
                            {
                                // Loops over a copy of the list, so the saved list is not
                                // enumerated directly while this check runs.
                                foreach (string str in new List<string>(EnumTempSet))
                                {
                                    if (str.IndexOf(Tag.ItemPath) >= 0)
                                    {
                                        Tag.IsChecked = CheckState.Checked;
                                    }

                                    if (Tag.ItemPath.Length > str.Length)
                                    {
                                        if (Tag.ItemPath.Substring(0, str.Length) == str)
                                        {
                                            Tag.IsChecked = CheckState.Checked;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        Tag.IsChecked = CheckState.Unchecked;
                                    }
                                }
                            }
                        }

                        // Checked nodes add their own path to EnumSet unless the tree's first
                        // top-level node is one of the three root labels. Those labels use the
                        // slash-form paths built elsewhere.
                        if (Tag.IsChecked == CheckState.Checked)
                        {
                            if (!(SelNode.Tree.Root.Children[0].ToString() == "My Account")
                                && !(SelNode.Tree.Root.Children[0].ToString() == "My Device")
                                && !(SelNode.Tree.Root.Children[0].ToString() == "My Trash"))
                            {
                                // Files add ItemPath. Folders whose name is longer than one
                                // character add ItemPath plus "\". Anything else, such as a
                                // single-letter drive node, adds ItemPath as is. Each Contains
                                // test prevents a duplicate entry.
                                if (Tag.IsFile && !EnumSet.Contains(Tag.ItemPath))
                                {
                                    EnumSet.Add(Tag.ItemPath);
                                }
                                else if (!Tag.IsFile && SelNode.ToString().Length > 1 && !EnumSet.Contains(Tag.ItemPath + @"\"))
                                {
                                    EnumSet.Add(Tag.ItemPath + @"\");
                                }
                                else if (!EnumSet.Contains(Tag.ItemPath))
                                {
                                    EnumSet.Add(Tag.ItemPath);
                                }
                            }
                        }
                        else if (Tag.IsChecked == CheckState.Indeterminate)
                        {
                            // A partly checked node with no loaded children cannot be walked.
                            // Every saved entry below its path, apart from its own folder form, is
                            // copied into EnumSet so the deeper selection is kept.
                            if (SelNode.Children.Count == 0)
                            {
                                foreach (string str in EnumTempSet)
                                {
                                    if (str.IndexOf(Tag.ItemPath) >= 0 && str != Tag.ItemPath + @"\")
                                    {
                                        if (!EnumSet.Contains(str))
                                        {
                                            EnumSet.Add(str);
                                        }
                                    }
                                }
                            }

                            // For loaded children, unchecked ones get their state back by matching
                            // against EnumSet, the list being built, rather than the saved list.
                            for (int k = 0; k < SelNode.Children.Count; k++)
                            {
                                ChildTag = (BaseItem)SelNode.Children[k].Tag;
                                if (ChildTag.IsChecked == CheckState.Unchecked)
                                {
                                    string temp = string.Empty;

                                    // Uses the same key rule as the parent: name plus "\", or a
                                    // drive letter plus ":\".
                                    if (ChildTag.ToString().Length > 1)
                                    {
                                        temp = ChildTag.ToString() + @"\";
                                    }
                                    else
                                    {
                                        temp = ChildTag.ToString() + @":\";
                                    }

                                    foreach (string tmp in EnumSet)
                                    {
                                        if (tmp.IndexOf(temp) >= 0)
                                        {
                                            ChildTag.IsChecked = CheckState.Indeterminate;
                                        }

                                        if (tmp == temp || tmp + @"\" == temp)
                                        {
                                            ChildTag.IsChecked = CheckState.Checked;
                                        }
                                    }
                                }

                                // Partly checked children, and children listed in EnumRefPathSet
                                // that are not directly under "My Local", are handed to the
                                // four-argument overload with no NodeCheck. That call also walks
                                // the child's later siblings.
                                if (ChildTag.IsChecked == CheckState.Indeterminate)
                                {
                                    this.TraverseColTreeForBkSetSmart(SelNode.Children[k], null, ref EnumSet, ref EnumTempSet);
                                }
                                else if (this.EnumRefPathSet.Contains(ChildTag.ItemPath) && ChildTag.Parent.ItemPath != "My Local")
                                {
                                    this.TraverseColTreeForBkSetSmart(SelNode.Children[k], null, ref EnumSet, ref EnumTempSet);
                                }

                                // A checked child stays checked only if its text is in
                                // EnumRefPathSet; otherwise it is cleared.
                                if (ChildTag.IsChecked == CheckState.Checked)
                                {
                                    string[] arr;
                                    arr = this.EnumRefPathSet.ToArray(); // To remove Paths from the Enumerated Set which are not checked in Ref Tree.
                                    int Sval = 0;
                                    for (int l = 0; l < arr.Length; l++)
                                    {
                                        if (arr[l] == ChildTag.ToString())
                                        {
                                            Sval = 1;
                                        }
                                    }

                                    if (Sval == 1)
                                    {
                                        // The path is added only when the parent is not checked,
                                        // and only for trees whose first top-level node is not a
                                        // root label.
                                        if (ChildTag.Parent.IsChecked != CheckState.Checked)
                                        {
                                            if (SelNode.Tree.Root.Children[0].ToString() != "My Account" && SelNode.Tree.Root.Children[0].ToString() != "My Device" && SelNode.Tree.Root.Children[0].ToString() != "My Trash")
                                            {
                                                // Files add ItemPath, folders with multi-character
                                                // names add ItemPath plus "\", and the rest add
                                                // ItemPath. No duplicate test is made here.
                                                if (((BaseItem)SelNode.Children[k].Tag).IsFile)
                                                {
                                                    EnumSet.Add(ChildTag.ItemPath);
                                                }
                                                else if (ChildTag.ToString().Length > 1)
                                                {
                                                    EnumSet.Add(ChildTag.ItemPath + @"\");
                                                }
                                                else
                                                {
                                                    EnumSet.Add(ChildTag.ItemPath);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ChildTag.IsChecked = CheckState.Unchecked;
                                    }
                                }
                            }
                        }

                        // Sets the exclude flag on each child of the current node. The first
                        // argument tells the Main_UI form whether the child is a folder (true) or
                        // a file (false).
                        for (int i = 0; i < SelNode.Children.Count; i++)
                        {
                            bool bIsExcludePath = false;
                            if (((BaseItem)SelNode.Children[i].Tag).IsFile)
                            {
                                bIsExcludePath = MainUI.GetExcludepartialitem(false, SelNode.Children[i].Tag.ToString());
                            }
                            else
                            {
                                bIsExcludePath = MainUI.GetExcludepartialitem(true, SelNode.Children[i].Tag.ToString());
                            }

                            if (bIsExcludePath)
                            {
                                SelNode.Children[i].IsExclude = true;
                            }
                            else
                            {
                                SelNode.Children[i].IsExclude = false;
                            }

                            // A non-null entry under the child's Tag text in Excludefolderfiles
                            // forces the child to be excluded, even if the partial-item test said
                            // no.
                            if (MainUI.Excludefolderfiles[SelNode.Children[i].Tag.ToString()] != null)
                            {
                                SelNode.Children[i].IsExclude = true;
                            }
                        }

                        // Moves on to the next sibling. The outer walk covers one level; deeper
                        // levels are reached only through the overload calls above.
                        SelNode = SelNode.NextNode;
                    }
                    while (SelNode != null);
                }
            }
            catch (Exception _Exception)
            {
                // Logged under the TraverseColTreeForBkSetSmart label, so these entries read like
                // failures of that overload.
                this.Write_Trace("TraverseColTreeForBkSetSmart failed." + _Exception.ToString());
            }
        }

        #endregion File Traversal For Backup And Restore.

        #region File Traversal For Restore.

        /// <summary>
        /// RESTORE for Rs set.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        /// <param name="EnumSet">The enum set.</param>
        /// <param name="EnumTempSet">The enum temporary set.</param>
        public void TraverseRestoreColtree(TreeView.Controls.Tree.TreeNodeAdv SelNode, ref List<string> EnumSet, ref List<string> EnumTempSet)
        {
            // Restore-side version of TraverseColtree. Paths here use forward slashes, and file
            // entries may carry a ":" suffix that must be removed before comparing.
            try
            {
                Main_UI MainUI = ((Main_UI)Application.OpenForms["Main_UI"]);
                BaseItem Tag, ChildTag;

                GlobalOperation globalObj = new GlobalOperation();
                Util u = new Util(globalObj.sAppPath, globalObj.sEXEPath);

                {
                    // Because EnumSet is passed by ref, the caller's variable is replaced by a new
                    // de-duplicated list before the walk starts.
                    EnumSet = EnumSet.Distinct().ToList();
                    if (SelNode != null)
                    {
                        do
                        {
                            Tag = (BaseItem)SelNode.Tag;
                            // Unchecked nodes get their state back by comparing a slash-form key
                            // against EnumSet.
                            if (Tag.IsChecked == CheckState.Unchecked)
                            {
                                string temp = string.Empty;
                                // The key gets forward slashes and a leading "/", and folders get
                                // a trailing "/". For example, folder ItemPath "Docs\Work" gives
                                // "/Docs/Work/".
                                temp = Tag.ItemPath.Replace('\\', '/');
                                if (!temp.StartsWith("/"))
                                {
                                    temp = "/" + temp;
                                }

                                if (!Tag.IsFile)
                                {
                                    if (!temp.EndsWith("/"))
                                    {
                                        temp += "/";
                                    }
                                }

                                // For files, everything from the last ':' onward is dropped from
                                // the key, so it lines up with set entries that carry a ":size"
                                // suffix.
                                if (Tag.IsFile)
                                {
                                    int tempInt = temp.LastIndexOf(':');
                                    if (tempInt >= 0)
                                    {
                                        temp = temp.Remove(tempInt);
                                    }
                                }

                                int flagchecked = 0;
                                foreach (string tmp1 in EnumSet)
                                {
                                    string tmp = tmp1;
                                    // Each set entry is cut at its last ':' too. The test is
                                    // greater than zero, so a ':' at index 0 is left in place.
                                    int tempint1 = tmp.LastIndexOf(':');
                                    if (tempint1 > 0)
                                    {
                                        tmp = tmp.Remove(tempint1);
                                    }

                                    // An entry that starts with the key marks the node partly
                                    // checked. An entry equal to the key once outer slashes are
                                    // trimmed marks it checked. As in the backup walk, the last
                                    // entry examined wins.
                                    if (tmp.IndexOf(temp) == 0)
                                    {
                                        flagchecked = 1;
                                        Tag.IsChecked = CheckState.Indeterminate;
                                    }

                                    if (tmp.Trim(new char[] { '/' }) == temp.Trim(new char[] { '/' }))
                                    {
                                        flagchecked = 1;
                                        Tag.IsChecked = CheckState.Checked;
                                    }
                                }

                                if (Tag.IsChecked == CheckState.Checked && flagchecked == 0)
                                {
                                    Tag.IsChecked = CheckState.Unchecked;
                                }

                                // Re-applies exact matches at the end so they always end up
                                // Checked, whatever order the entries came in.
                                foreach (string tmp in EnumSet)
                                {
                                    if (tmp.Trim(new char[] { '/' }) == temp.Trim(new char[] { '/' }))
                                    {
                                        Tag.IsChecked = CheckState.Checked;
                                    }
                                }
                            }

                            // Checked nodes add files by their raw ItemPath, and folders as "/" +
                            // ItemPath + "/". Each is added only if not already present.
                            if (Tag.IsChecked == CheckState.Checked)
                            {
                                if (Tag.IsFile && !EnumSet.Contains(Tag.ItemPath))
                                {
                                    EnumSet.Add(Tag.ItemPath);
                                }
                                else if (!Tag.IsFile && !EnumSet.Contains(@"/" + Tag.ItemPath + @"/"))
                                {
                                    EnumSet.Add(@"/" + Tag.ItemPath + @"/");
                                }
                            }
                            else if (Tag.IsChecked == CheckState.Indeterminate)
                            {
                                // A partly checked node with no loaded children copies matching
                                // entries from the EnumRstSet field. It does not read the EnumSet
                                // argument here.
                                if (SelNode.Children.Count == 0)
                                {
                                    foreach (string str in EnumRstSet)
                                    {
                                        if (str.IndexOf(Tag.ItemPath) >= 0 && str != Tag.ItemPath + @"/")
                                        {
                                            if (!EnumSet.Contains(str))
                                            {
                                                EnumSet.Add(str);
                                            }
                                        }
                                    }
                                }

                                for (int k = 0; k < SelNode.Children.Count; k++)
                                {
                                    ChildTag = (BaseItem)SelNode.Children[k].Tag;
                                    if (ChildTag.IsChecked == CheckState.Unchecked)
                                    {
                                        string temp = string.Empty;
                                        // The child key is its text plus "/". A substring match
                                        // marks folders partly checked; files are not marked
                                        // partly checked this way, while an exact match marks
                                        // either kind checked.
                                        temp = ChildTag.ToString() + @"/";

                                        foreach (string tmp in EnumSet)
                                        {
                                            if (tmp.IndexOf(temp) >= 0 && !ChildTag.IsFile)
                                            {
                                                ChildTag.IsChecked = CheckState.Indeterminate;
                                            }

                                            if (tmp == temp || tmp + @"/" == temp)
                                            {
                                                ChildTag.IsChecked = CheckState.Checked;
                                            }
                                        }
                                    }

                                    // On a dedup server, children of both "My Account" and "My
                                    // Trash" are left out of the reference-path descent. Otherwise
                                    // only children of "My Account" are left out.
                                    bool bIndexExistsApp = false;
                                    if (UtilDedup.Instance.IsDedupServer)
                                    {
                                        bIndexExistsApp = ChildTag.Parent.ItemPath != "My Account" && ChildTag.Parent.ItemPath != "My Trash";
                                    }
                                    else
                                    {
                                        bIndexExistsApp = ChildTag.Parent.ItemPath != "My Account";
                                    }

                                    // Partly checked children always descend. Reference-path
                                    // children descend only when allowed above and when their
                                    // parent is not "My Device".
                                    if (ChildTag.IsChecked == CheckState.Indeterminate)
                                    {
                                        this.TraverseColTreeForBkSetSmart(SelNode.Children[k], null, ref EnumSet, ref EnumTempSet);
                                    }
                                    else if (this.EnumRefPathSet.Contains(ChildTag.ItemPath) && bIndexExistsApp && ChildTag.Parent.ItemPath != "My Device")
                                    {
                                        this.TraverseColTreeForBkSetSmart(SelNode.Children[k], null, ref EnumSet, ref EnumTempSet);
                                    }

                                    // A checked child is kept only if its text is in
                                    // EnumRefPathSet; otherwise it is unchecked.
                                    if (ChildTag.IsChecked == CheckState.Checked)
                                    {
                                        string[] arr;
                                        arr = this.EnumRefPathSet.ToArray(); // To remove Paths from the Enumerated Set which are not checked in Ref Tree.
                                        int Sval = 0;
                                        for (int l = 0; l < arr.Length; l++)
                                        {
                                            if (arr[l] == ChildTag.ToString())
                                            {
                                                Sval = 1;
                                            }
                                        }

                                        if (Sval == 1)
                                        {
                                            if (ChildTag.Parent.IsChecked != CheckState.Checked)
                                            {
                                                // Applies the same dedup rule to the tree's first
                                                // top-level node. "My Device" is always left out.
                                                bool bChkRootChildApp = false;
                                                if (UtilDedup.Instance.IsDedupServer)
                                                {
                                                    bChkRootChildApp = SelNode.Tree.Root.Children[0].ToString() != "My Account" && SelNode.Tree.Root.Children[0].ToString() != "My Trash";
                                                }
                                                else
                                                {
                                                    bChkRootChildApp = SelNode.Tree.Root.Children[0].ToString() != "My Account";
                                                }

                                                if (bChkRootChildApp && SelNode.Tree.Root.Children[0].ToString() != "My Device")
                                                {
                                                    // Files add ItemPath, folders with multi-character
                                                    // names add ItemPath plus "/", and the rest add
                                                    // ItemPath. There is no duplicate test on this path.
                                                    if (((BaseItem)SelNode.Children[k].Tag).IsFile)
                                                    {
                                                        EnumSet.Add(ChildTag.ItemPath);
                                                    }
                                                    else if (ChildTag.ToString().Length > 1)
                                                    {
                                                        EnumSet.Add(ChildTag.ItemPath + @"/");
                                                    }
                                                    else
                                                    {
                                                        EnumSet.Add(ChildTag.ItemPath);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ChildTag.IsChecked = CheckState.Unchecked;
                                        }
                                    }
                                }
                            }

                            SelNode = SelNode.NextNode;
                        }
                        while (SelNode != null);
                    }
                }
            }
            catch (Exception _Exception)
            {
                // Logged under the TraverseColTreeForBkSetSmart label, not this method's own name.
                this.Write_Trace("TraverseColTreeForBkSetSmart failed." + _Exception.ToString());
            }
        }
        #endregion

        #region File Traversal For Restore, Search and Deletion.

        /// <summary>
        /// BackupTraverse BkSet smart method.
        /// </summary>
        /// <param name="nodx">The node x.</param>
        /// <param name="bFirstNode">if set to <c>true</c> [b first node].</param>
        /// <param name="EnumTmp">The enum temporary.</param>
        /// <param name="bRemote">if set to <c>true</c> [b remote].</param>
        /// <param name="bClearCheckBox">if set to <c>true</c> [b clear check box].</param>
        /// <param name="deletefile">The deletefile.</param>
        /// <param name="bTopLevelOnly">if set to <c>true</c> [b top level only].</param>
        public void TraverseColTreeForBkSetSmart(TreeView.Controls.Tree.TreeNodeAdv nodx, bool bFirstNode, List<string> EnumTmp, bool bRemote, bool bClearCheckBox, string deletefile, bool bTopLevelOnly)
        {
            // Errors are traced and swallowed. The walk has no other way to report failure.
            try
            {
                TreeView.Controls.Tree.TreeNodeAdv nodx1;
                string sPath;
                string slash;
                // Picks the separator for the ends-with test below: "/" for remote trees, "\" for
                // local ones.
                if (bRemote)
                {
                    slash = "/";
                }
                else
                {
                    slash = @"\";
                }

                if (nodx != null)
                {
                    // A node whose Tag text is empty is ignored along with all its siblings.
                    if (nodx.Tag.ToString() != string.Empty)
                    {
                        int k;
                        BaseItem Tag;
                        // A checked "My Local" node is cleared before anything else. That node is
                        // never left Checked by this walk.
                        if (nodx.Tag.ToString() == "My Local")
                        {
                            BaseItem Tagtmp = (BaseItem)nodx.Tag;
                            if (Tagtmp.IsChecked == CheckState.Checked)
                            {
                                Tagtmp.IsChecked = CheckState.Unchecked;
                            }
                        }

                        // With bFirstNode the walk starts at the first child. A node with no
                        // children throws here, and the catch logs it.
                        if (bFirstNode == true)
                        {
                            nodx1 = nodx.Children[0];
                            Tag = (BaseItem)nodx1.Tag;
                        }
                        else
                        {
                            nodx1 = nodx;
                            Tag = (BaseItem)nodx.Tag;
                        }

                        if (nodx1 != null)
                        {
                            do
                            {
                                // Pumps the Windows message queue twice on each node, so the UI
                                // keeps updating during long walks. Other UI events can therefore
                                // run in the middle of the walk.
                                System.Windows.Forms.Application.DoEvents();
                                System.Windows.Forms.Application.DoEvents();

                                if (nodx1 == null)
                                {
                                    break;
                                }

                                Tag = (BaseItem)nodx1.Tag;

                                // sPath is the parent's Tag text with doubled backslashes
                                // collapsed, for example "C:\\Data" becomes "C:\Data". It is
                                // compared with saved entries ignoring case.
                                sPath = nodx1.Parent.Tag.ToString().Replace(@"\\", @"\");
                                // States are taken from EnumTmp only when not clearing and when
                                // the parent is not already checked.
                                if (bClearCheckBox != true && Tag.Parent.IsChecked != CheckState.Checked)
                                {
                                    for (k = 0; k < EnumTmp.Count; k++)
                                    {
                                        ////Selected in the backup set
                                        if (EnumTmp[k].ToUpper() == sPath.ToUpper())
                                        {
                                            Tag.IsChecked = CheckState.Checked;
                                            if (nodx1.IsExpanded == true)
                                            {
                                                if (Tag == null)
                                                {
                                                    return;
                                                }

                                                for (int cldrchk = 0; cldrchk < nodx1.Children.Count; cldrchk++)
                                                {
                                                    BaseItem cldrchktag = (BaseItem)nodx1.Children[cldrchk].Tag;
                                                    cldrchktag.IsChecked = CheckState.Checked;
                                                }
                                            }
                                        }
                                        else if (EnumTmp[k].ToUpper().IndexOf(sPath.ToUpper()) >= 0)
                                        {
                                            if (nodx1.IsLeaf == true)
                                            {
                                                Tag.IsChecked = CheckState.Indeterminate;
                                            }
                                        }
                                        else if (sPath.ToUpper().IndexOf(EnumTmp[k].ToUpper()) > 0 && nodx1.IsLeaf == true)
                                        {
                                            Tag.IsChecked = CheckState.Checked;
                                            if (nodx1.IsExpanded == true)
                                            {
                                                for (int cldrchk = 0; cldrchk < nodx1.Children.Count; cldrchk++)
                                                {
                                                    BaseItem cldrchktag = (BaseItem)nodx1.Children[cldrchk].Tag;
                                                    cldrchktag.IsChecked = CheckState.Checked;
                                                }
                                            }
                                        }
                                    }
                                }

                                // In full mode, the walk goes down into the first child when the
                                // Tag text ends with the separator or is "My Computer" or "My
                                // Local". A text ending in "\\" is descended only when the node is
                                // expanded.
                                if (!bTopLevelOnly)
                                {
                                    if ((nodx1.Tag.ToString().Trim().Substring(nodx1.Tag.ToString().Trim().Length - 1, 1) == slash || nodx1.Tag.ToString() == "My Computer" || nodx1.Tag.ToString() == "My Local") && (nodx1.Tag.ToString().Substring(nodx1.Tag.ToString().Length - 2, 2) != @"\\" || (nodx1.Tag.ToString().Substring(nodx1.Tag.ToString().Length - 2, 2) == @"\\" && nodx1.IsExpanded == true)))
                                    {
                                        // When bLogin is set, nodes directly under "My Computer"
                                        // are not descended into.
                                        if (!this.bLogin)
                                        {
                                            this.TraverseColTreeForBkSetSmart(nodx1.Children[0], false, EnumTmp, bRemote, bClearCheckBox, deletefile, bTopLevelOnly);
                                        }
                                        else if (nodx1.Parent.Tag.ToString() != "My Computer")
                                        {
                                            this.TraverseColTreeForBkSetSmart(nodx1.Children[0], false, EnumTmp, bRemote, bClearCheckBox, deletefile, bTopLevelOnly);
                                        }
                                    }
                                }
                                else
                                {
                                    // In top-level mode the test looks at the two characters just
                                    // before the last one. Tag texts shorter than three characters
                                    // throw here.
                                    if (nodx1.Tag.ToString().Substring(nodx1.Tag.ToString().Length - 3, 2) != @"\\" || (nodx1.Tag.ToString().Substring(nodx1.Tag.ToString().Length - 3, 2) == @"\\" && nodx1.IsExpanded == true))
                                    {
                                        this.TraverseColTreeForBkSetSmart(nodx1.Children[0], false, EnumTmp, bRemote, bClearCheckBox, deletefile, bTopLevelOnly);
                                    }
                                }

                                // The next sibling is read before the check below. If there is no
                                // next sibling, reading its Tag throws into the catch.
                                nodx1 = nodx1.NextNode;
                                // When the next node is "My Computer", the node just processed is
                                // cleared if it was left partly checked.
                                if (nodx1.Tag.ToString() == "My Computer" && Tag.IsChecked == CheckState.Indeterminate)
                                {
                                    Tag.IsChecked = CheckState.Unchecked;
                                }
                            }
                            while (nodx1 != null);
                        }
                    }
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("Failed in TraverseColTreeForBkSetSmart.Reason: " + _Exception.ToString());
            }
        }

        #endregion

        #region Parent and Child CHECK Methods

        /// <summary>
        /// TRAVERSE TO CHECK EVERY CHILD THE CENTER NODE HAS
        /// Refreshes the col child checks.
        /// </summary>
        /// <param name="SelParentNode">The sel parent node.</param>
        public void RefreshColChildChecks(TreeView.Controls.Tree.TreeNodeAdv SelParentNode)
        {
            // Pushes a parent's Checked or Unchecked state down onto its loaded children.
            // Exceptions are traced and swallowed.
            try
            {
                BaseItem Parent = (BaseItem)SelParentNode.Tag;
                if (Parent != null)
                {
                    CheckState pFlag = Parent.IsChecked;
                    // A partly checked parent says nothing about individual children, so they are
                    // left unchanged.
                    if (pFlag != CheckState.Indeterminate) // This is for checking the child nodes based.
                    {
                        for (int i = 0; i < SelParentNode.Children.Count; i++)
                        {
                            ((BaseItem)SelParentNode.Children[i].Tag).IsChecked = pFlag;
                            // Only expanded folders are recursed into, so collapsed subtrees keep
                            // their old states until they are refreshed after expanding.
                            if (!SelParentNode.Children[i].IsLeaf && SelParentNode.Children[i].IsExpanded)
                            {
                                this.RefreshColChildChecks(SelParentNode.Children[i]);
                            }
                        }
                    }
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("Failed in RefreshColChildChecks.Reason: " + _Exception.ToString());
            }
        }

        /// <summary>
        /// Parents the check.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        public void ParentCheck(TreeView.Controls.Tree.TreeNodeAdv SelNode)
        {
            // Recomputes the parent's state from all of SelNode's siblings and then repeats one
            // level up. The climb stops when the BaseItem has no parent.
            try
            {
                int k;
                int flag = 0, Unflag = 0;
                // A null node is a no-op.
                if (SelNode == null)
                {
                    return;
                }

                BaseItem ChildTag;
                BaseItem Tag = (BaseItem)SelNode.Tag;
                if (Tag.Parent != null)
                {
                    // Counts checked and unchecked siblings. The first partly checked sibling
                    // settles the parent as Indeterminate straight away.
                    for (k = 0; k < SelNode.Parent.Children.Count; k++)
                    {
                        ChildTag = (BaseItem)SelNode.Parent.Children[k].Tag;
                        if (ChildTag.IsChecked == CheckState.Indeterminate)
                        {
                            Tag.Parent.IsChecked = CheckState.Indeterminate;

                            // Keeps reference nodes with the same text in step. Under "My Local"
                            // the node takes the reference node's state; everywhere else the
                            // reference node takes the node's state.
                            for (int i = 0; i < this.EnumNodeRefPathSet.Count; i++)
                            {
                                if (this.EnumNodeRefPathSet[i].ToString() == SelNode.ToString())
                                {
                                    BaseItem BIRef = (BaseItem)this.EnumNodeRefPathSet[i].Tag;

                                    if (Tag.Parent.ToString() == "My Local")
                                    {
                                        Tag.IsChecked = BIRef.IsChecked;
                                    }
                                    else
                                    {
                                        BIRef.IsChecked = Tag.IsChecked;
                                    }
                                }
                            }

                            // Continues up from the parent and returns, so the counts below are
                            // not used.
                            this.ParentCheck(SelNode.Parent);
                            return;
                        }
                        else if (ChildTag.IsChecked == CheckState.Checked)
                        {
                            flag = flag + 1;
                        }
                        else if (ChildTag.IsChecked == CheckState.Unchecked)
                        {
                            Unflag = Unflag + 1;
                        }
                    }

                    // All siblings checked makes the parent Checked. For example, with three
                    // checked siblings flag is 3 and equals the count. Reference nodes are not
                    // synchronized in this case.
                    if (flag == SelNode.Parent.Children.Count)
                    {
                        Tag.Parent.IsChecked = CheckState.Checked;
                        this.ParentCheck(SelNode.Parent);
                    }
                    else if (flag > 0 && flag != SelNode.Parent.Children.Count)
                    {
                        Tag.Parent.IsChecked = CheckState.Indeterminate;

                        for (int i = 0; i < this.EnumNodeRefPathSet.Count; i++)
                        {
                            if (this.EnumNodeRefPathSet[i].ToString() == SelNode.ToString())
                            {
                                BaseItem BIRef = (BaseItem)this.EnumNodeRefPathSet[i].Tag;

                                if (Tag.Parent.ToString() == "My Local")
                                {
                                    Tag.IsChecked = BIRef.IsChecked;
                                }
                                else
                                {
                                    BIRef.IsChecked = Tag.IsChecked;
                                }
                            }
                        }

                        this.ParentCheck(SelNode.Parent);
                    }
                    else if (Unflag == SelNode.Parent.Children.Count)
                    {
                        Tag.Parent.IsChecked = CheckState.Unchecked;

                        for (int i = 0; i < this.EnumNodeRefPathSet.Count; i++)
                        {
                            if (this.EnumNodeRefPathSet[i].ToString() == SelNode.ToString())
                            {
                                BaseItem BIRef = (BaseItem)this.EnumNodeRefPathSet[i].Tag;

                                if (Tag.Parent.ToString() == "My Local")
                                {
                                    Tag.IsChecked = BIRef.IsChecked;
                                }
                                else
                                {
                                    BIRef.IsChecked = Tag.IsChecked;
                                }
                            }
                        }

                        this.ParentCheck(SelNode.Parent);
                    }
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("Failed in ParentCheck.Reason: " + _Exception.ToString());
            }
        }

        /// <summary>
        /// Parents the reference path check.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        public void ParentRefPathCheck(TreeView.Controls.Tree.TreeNodeAdv SelNode)
        {
            BaseItem Tag = (BaseItem)SelNode.Tag;
            BaseItem BIRef = (BaseItem)SelNode.Tag;
        }

        /// <summary>
        /// TRAVERSE TO UNCHECK LOCAL DRIVE TREEVIEW
        /// Clears the local tree traverse.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        public void ClearLocalTreeTraverse(TreeView.Controls.Tree.TreeNodeAdv SelNode)
        {
            // Unchecks and collapses every checked or partly checked node across SelNode's
            // siblings and their descendants. Unchecked branches are not visited.
            if (SelNode != null)
            {
                do
                {
                    BaseItem Tag = (BaseItem)SelNode.Tag;

                    if (Tag.IsChecked == CheckState.Checked || Tag.IsChecked == CheckState.Indeterminate)
                    {
                        for (int i = 0; i < SelNode.Children.Count; i++)
                        {
                            BaseItem Childitem = (BaseItem)SelNode.Children[i].Tag;
                            if (Childitem.IsChecked == CheckState.Indeterminate || Childitem.IsChecked == CheckState.Checked)
                            {
                                // Children are handled before their parent is cleared. The
                                // recursive call also walks this child's later siblings.
                                this.ClearLocalTreeTraverse(SelNode.Children[i]);
                                SelNode.Children[i].Collapse();
                                Childitem.IsChecked = CheckState.Unchecked;
                            }
                        }

                        // The parent is collapsed after its children, so each cleared branch ends
                        // up folded.
                        SelNode.Collapse();
                        Tag.IsChecked = CheckState.Unchecked;
                    }

                    SelNode = SelNode.NextNode;
                }
                while (SelNode != null);
            }
        }

        #endregion

        /// <summary>
        /// Save restore set for remote and Local tree
        /// </summary>
        /// <param name="IsLocalBackupTree">The is local backup tree.</param>
        /// <param name="isTrashSearch">if set to <c>true</c> [is trash search].</param>
        /// <param name="isSnapshotSearch">if set to <c>true</c> [is snapshot search].</param>
        public void SaveRestoreSet(bool IsLocalBackupTree, bool isTrashSearch = false, bool isSnapshotSearch = false)
        {
            // Writes the EnumRstSet field to a per-user text file, one path per line. Failures go
            // to the console, not to the trace log.
            EVSGlobals evsGlobals = new EVSGlobals();
            GlobalOperation globalObj = new GlobalOperation();
            try
            {
                StringBuilder sb = new StringBuilder();
                string FilePath = string.Empty;
                // Duplicates are removed from the field itself before it is written.
                this.EnumRstSet = this.EnumRstSet.Distinct().ToList();

                foreach (string sDictValue in this.EnumRstSet)
                {
                    // Backslashes become forward slashes for application values 2 and 3, or
                    // whenever a local backup tree is being saved.
                    if (((UserDetails.IDRIVEAPPLICATION == 2) || (UserDetails.IDRIVEAPPLICATION == 3)) | IsLocalBackupTree)
                    {
                        FilePath = sDictValue.Replace('\\', '/');
                    }
                    else
                    {
                        FilePath = sDictValue;
                    }

                    sb.Append(FilePath + Environment.NewLine);
                }

                if (!Directory.Exists(globalObj.sAppPath + @"\" + this.IBCOMMON + @"\" + globalObj.sUsername))
                {
                    Directory.CreateDirectory(globalObj.sAppPath + @"\" + this.IBCOMMON + @"\" + globalObj.sUsername);
                }

                // On a dedup server, trash and snapshot searches send the set to a separate file.
                // On other servers both flags reduce to "not a local tree".
                bool IsRestoreRemoteTreeSearchCondition = (UtilDedup.Instance.IsDedupServer) ? !IsLocalBackupTree && !isTrashSearch : !IsLocalBackupTree; // for restore restoreremotetree set
                bool IsSnapShotSearchCondition = (UtilDedup.Instance.IsDedupServer) ? !IsLocalBackupTree && !isSnapshotSearch : !IsLocalBackupTree;                 // for snapshot

                // A remote tree outside those searches replaces the file named by the
                // "RestoresetFileName" resource, written as UTF-16 through Encoding.Unicode.
                if (IsRestoreRemoteTreeSearchCondition && IsSnapShotSearchCondition)
                {
                    Util.Delete(false, globalObj.sAppPath + @"\" + this.IBCOMMON + @"\" + globalObj.sUsername + @"\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("RestoresetFileName"));
                    File.WriteAllText(globalObj.sAppPath + @"\" + this.IBCOMMON + @"\" + globalObj.sUsername + @"\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("RestoresetFileName"), sb.ToString(), System.Text.Encoding.Unicode);
                }
                else if (UtilDedup.Instance.IsDedupServer && !IsLocalBackupTree && isTrashSearch | isSnapshotSearch)
                {
                    if (File.Exists(globalObj.sAppPath + @"\" + this.IBCOMMON + @"\" + globalObj.sUsername + @"\ListViewRestoreSet.txt"))
                    {
                        Util.Delete(false, globalObj.sAppPath + @"\" + this.IBCOMMON + @"\" + globalObj.sUsername + @"\ListViewRestoreSet.txt");
                    }

                    File.WriteAllText(globalObj.sAppPath + @"\" + this.IBCOMMON + @"\" + globalObj.sUsername + @"\ListViewRestoreSet.txt", sb.ToString(), System.Text.Encoding.Unicode);
                }
                else
                {
                    Util.Delete(false, globalObj.sAppPath + @"\" + this.IBCOMMON + @"\" + globalObj.sUsername + @"\" + "LocalRestoreSet.txt");
                    File.WriteAllText(globalObj.sAppPath + @"\" + this.IBCOMMON + @"\" + globalObj.sUsername + @"\" + "LocalRestoreSet.txt", sb.ToString(), System.Text.Encoding.Unicode);
                }
            }
            catch (Exception _Exception)
            {
                // Failures are written to the console under the "SaveBackupSet" label and are not
                // rethrown.
                System.Console.Write("Failed in SaveBackupSet.Reason: " + _Exception.ToString());
            }
        }

        /// <summary>
        /// Unchecks the special folder.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        public void Specialfolderuncheck(TreeView.Controls.Tree.TreeNodeAdv SelNode)
        {
            // Clears a node and its whole loaded subtree. Only Checked states are cleared; partly
            // checked nodes keep their state, but their children are still visited.
            try
            {
                BaseItem Tag = (BaseItem)SelNode.Tag;
                if (Tag.IsChecked == CheckState.Checked)
                {
                    Tag.IsChecked = CheckState.Unchecked;
                }

                // Recurses into every loaded child, whatever its state.
                for (int s = 0; s < SelNode.Children.Count; s++)
                {
                    this.Specialfolderuncheck(SelNode.Children[s]);
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("SpecialFolderuncheck " + _Exception.Message);
            }
        }

        #region File Traversal For BK set.
        /// <summary>
        /// Traverses the col tree for bk set smart.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        /// <param name="NodeCheck">The node check.</param>
        /// <param name="EnumSet">The enum set.</param>
        /// <param name="EnumTempSet">The enum temporary set.</param>
        public void TraverseColTreeForBkSetSmart(TreeView.Controls.Tree.TreeNodeAdv SelNode, TreeView.Controls.Tree.TreeNodeAdv NodeCheck, ref List<string> EnumSet, ref List<string> EnumTempSet)
        {
            // Recursive walk over SelNode and its siblings. It gives nodes their check state back
            // from EnumSet and adds checked items to EnumSet. Local trees use backslash paths;
            // trees under a root label use slash paths with ":size" on files.
            try
            {
                BaseItem Tag, ChildTag;
                int flag = 0;
                int Unflag = 0;
                // MainUI is used only for file sizes and the snapshot flag. When no "Main_UI" form
                // is open, file sizes are recorded as "0".
                Main_UI MainUI = ((Main_UI)Application.OpenForms["Main_UI"]);

                GlobalOperation globalObj = new GlobalOperation();
                Util u = new Util(globalObj.sAppPath, globalObj.sEXEPath);

                {
                    if (SelNode != null)
                    {
                        do
                        {
                            Tag = (BaseItem)SelNode.Tag;

                            System.Windows.Forms.Application.DoEvents();

                            // Unchecked nodes are matched against EnumSet, the list being built. A
                            // later substring match can override an earlier exact match.
                            if (Tag.IsChecked == CheckState.Unchecked)
                            {
                                string temp = string.Empty;

                                if (Tag.ToString().Length > 1)
                                {
                                    temp = Tag.ToString() + @"\";
                                }
                                else
                                {
                                    temp = Tag.ToString() + @":\";
                                }

                                foreach (string tmp in EnumSet)
                                {
                                    if (tmp.IndexOf(temp) >= 0)
                                    {
                                        Tag.IsChecked = CheckState.Indeterminate;
                                    }

                                    if (tmp == temp || tmp + @"\" == temp)
                                    {
                                        Tag.IsChecked = CheckState.Checked;
                                    }
                                }

                                // For folders listed in EnumMyFilesSet, saved entries under that
                                // folder are dropped from EnumTempSet. The loop runs over a copy
                                // because Remove changes the list.
                                if (EnumMyFilesSet.Contains(Tag.ItemPath) && EnumTempSet.Count > 0)
                                {
                                    foreach (string str in new List<string>(EnumTempSet))
                                    {
                                        if (str.IndexOf(Tag.ItemPath) >= 0)
                                        {
                                            ////Selected a devices folder
                                            EnumTempSet.Remove(str);
                                        }
                                    }
                                }
                            }

                            // A MyFiles node other than NodeCheck takes its state from its loaded
                            // children. If it is collapsed, it copies the state of the reference
                            // node with the same text.
                            if (EnumMyFilesSet.Count > 0 && EnumMyFilesSet.Contains(Tag.ItemPath) && NodeCheck != null && SelNode != NodeCheck)
                            {
                                if (SelNode.IsExpanded && SelNode.Children.Count > 0)
                                {
                                    flag = 0;
                                    Unflag = 0;
                                    for (int indx = 0; indx < SelNode.Children.Count; indx++)
                                    {
                                        ChildTag = (BaseItem)SelNode.Children[indx].Tag;
                                        if (ChildTag.IsChecked == CheckState.Checked)
                                        {
                                            flag = flag + 1;
                                        }
                                        else if (ChildTag.IsChecked == CheckState.Unchecked)
                                        {
                                            Unflag = Unflag + 1;
                                        }
                                    }

                                    if (SelNode.Children.Count > 0)
                                    {
                                        // For example, with three children all checked the node
                                        // becomes Checked, and with all three unchecked it becomes
                                        // Unchecked. Any mix, including a partly checked child,
                                        // gives Indeterminate.
                                        if (flag == SelNode.Children.Count)
                                        {
                                            Tag.IsChecked = CheckState.Checked;
                                        }
                                        else if (Unflag == SelNode.Children.Count)
                                        {
                                            Tag.IsChecked = CheckState.Unchecked;
                                        }
                                        else
                                        {
                                            Tag.IsChecked = CheckState.Indeterminate;
                                        }
                                    }
                                }
                                else if (EnumMyFilesSet.Contains(Tag.ItemPath))
                                {
                                    for (int i = 0; i < this.EnumNodeRefPathSet.Count; i++)
                                    {
                                        if (this.EnumNodeRefPathSet[i].ToString() == Tag.ToString())
                                        {
                                            BaseItem BIRef = (BaseItem)this.EnumNodeRefPathSet[i].Tag;
                                            Tag.IsChecked = BIRef.IsChecked;
                                        }
                                    }
                                }
                            }

                            if (Tag.IsChecked == CheckState.Unchecked)
                            {
                                string temp = string.Empty;
                                if (Tag.ToString().Length > 1)
                                {
                                    temp = Tag.ToString() + @"\";
                                }
                                else
                                {
                                    temp = Tag.ToString() + @":\";
                                }

                                // A key of length 3 is a drive root such as "C:\". All of its
                                // loaded children are unchecked, and any child whose text is a
                                // strict prefix of an EnumMyFilesSet entry has its subtree
                                // cleared.
                                if (temp.Length == 3)
                                {
                                    for (int ind = 0; ind < SelNode.Children.Count; ind++)
                                    {
                                        BaseItem ParentItem = (BaseItem)SelNode.Children[ind].Tag;
                                        ParentItem.IsChecked = CheckState.Unchecked;
                                        for (int x = 0; x < EnumMyFilesSet.Count; x++)
                                        {
                                            string str = EnumMyFilesSet[x];
                                            if (str.Length > ParentItem.ToString().Length)
                                            {
                                                if (str.Substring(0, ParentItem.ToString().Length) == ParentItem.ToString())
                                                {
                                                    this.Specialfolderuncheck(SelNode.Children[ind]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Checked nodes are added to EnumSet. The path format depends on
                            // whether the tree's first top-level node is one of the three root
                            // labels.
                            if (Tag.IsChecked == CheckState.Checked)
                            {
                                ////My files for local and Remote
                                if (SelNode.Tree.Root.Children[0].ToString() == "My Account" || SelNode.Tree.Root.Children[0].ToString() == "My Device" || SelNode.Tree.Root.Children[0].ToString() == "My Trash")
                                {
                                    string temp = string.Empty;
                                    string size = string.Empty;
                                    // Files under a root label become "/" + ItemPath + ":" + size
                                    // with slashes converted. For example, "Docs\a.txt" becomes
                                    // "/Docs/a.txt:" followed by the size text. There is no
                                    // duplicate test here.
                                    if (Tag.IsFile)
                                    {
                                        if (MainUI != null)
                                        {
                                            size = Util.GetProperBytes(Tag.Size);
                                        }
                                        else
                                        {
                                            size = "0";
                                        }

                                        temp = Tag.ItemPath + ":" + size;
                                        temp = temp.Replace(@"\", "/");
                                        EnumSet.Add(@"/" + temp);
                                    }
                                    else
                                    {
                                        temp = Tag.ItemPath;
                                        temp = temp.Replace(@"\", "/");
                                        EnumSet.Add(@"/" + temp + @"/");
                                    }
                                }
                                else if (!EnumSet.Contains(Tag.ItemPath))
                                {
                                    if (SelNode.IsLeaf)
                                    {
                                        EnumSet.Add(Tag.ItemPath);
                                    }
                                    else if (SelNode.ToString().Length > 1)
                                    {
                                        EnumSet.Add(Tag.ItemPath + @"\");
                                    }
                                    else
                                    {
                                        EnumSet.Add(Tag.ItemPath);
                                    }
                                }

                                // Writes each added path to the console.
                                System.Console.WriteLine("3.added" + Tag.ItemPath);
                            }
                            else if (Tag.IsChecked == CheckState.Indeterminate)
                            {
                                // Partly checked nodes copy deeper saved selections from
                                // EnumTempSet. Entries without "/" are compared in local form;
                                // entries with "/" are compared against the node's slash-form key.
                                foreach (string str in EnumTempSet)
                                {
                                    if (str.IndexOf(@"/") < 0)
                                    {
                                        // Local-form entries containing ItemPath are copied,
                                        // except the node's own folder entry.
                                        if (str.IndexOf(Tag.ItemPath) >= 0 && str != Tag.ItemPath + @"\")
                                        {
                                            if (!EnumSet.Contains(str))
                                            {
                                                EnumSet.Add(str);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Builds the slash-form key, for example "Docs\Work"
                                        // becomes "/Docs/Work/". Files are cut at their last ':'.
                                        string temp = Tag.ItemPath.Replace('\\', '/');
                                        if (!temp.StartsWith("/"))
                                        {
                                            temp = "/" + temp;
                                        }

                                        if (!Tag.IsFile)
                                        {
                                            if (!temp.EndsWith("/"))
                                            {
                                                temp += "/";
                                            }
                                        }

                                        if (Tag.IsFile)
                                        {
                                            int tempInt = temp.LastIndexOf(':');
                                            if (tempInt >= 0)
                                            {
                                                temp = temp.Remove(tempInt);
                                            }
                                        }

                                        // Only entries that start with the key and differ from it
                                        // are copied, so the node's own entry is not added twice.
                                        if (str.IndexOf(temp) == 0 && str != temp)
                                        {
                                            if (!EnumSet.Contains(str))
                                            {
                                                EnumSet.Add(str);
                                            }
                                        }
                                    }
                                }

                                System.Windows.Forms.Application.DoEvents();

                                for (int k = 0; k < SelNode.Children.Count; k++)
                                {
                                    ChildTag = (BaseItem)SelNode.Children[k].Tag;
                                    if (ChildTag.IsChecked == CheckState.Unchecked)
                                    {
                                        string temp = string.Empty;
                                        // Child keys depend on the tree: local trees use the
                                        // backslash and drive form, and the tree named
                                        // "_treeViewRemote" uses the slash form.
                                        if (SelNode.Tree.Name != "_treeViewRemote")
                                        {
                                            if (ChildTag.ToString().Length > 1)
                                            {
                                                temp = ChildTag.ToString() + @"\";
                                            }
                                            else
                                            {
                                                temp = ChildTag.ToString() + @":\";
                                            }
                                        }
                                        else
                                        {
                                            temp = ChildTag.ItemPath.Replace('\\', '/');
                                            if (!temp.StartsWith("/"))
                                            {
                                                temp = "/" + temp;
                                            }

                                            if (!ChildTag.IsFile)
                                            {
                                                if (!temp.EndsWith("/"))
                                                {
                                                    temp += "/";
                                                }
                                            }

                                            if (ChildTag.IsFile)
                                            {
                                                int tempInt = temp.LastIndexOf(':');
                                                if (tempInt >= 0)
                                                {
                                                    temp = temp.Remove(tempInt);
                                                }
                                            }
                                        }

                                        // A substring match marks the child partly checked. An
                                        // exact match, with or without the tree's separator
                                        // appended, marks it checked.
                                        foreach (string tmp in EnumSet)
                                        {
                                            if (tmp.IndexOf(temp) >= 0)
                                            {
                                                ChildTag.IsChecked = CheckState.Indeterminate;
                                            }

                                            if (SelNode.Tree.Name != "_treeViewRemote")
                                            {
                                                if (tmp == temp || tmp + @"\" == temp)
                                                {
                                                    ChildTag.IsChecked = CheckState.Checked;
                                                }
                                            }
                                            else
                                            {
                                                if (tmp == temp || tmp + "/" == temp)
                                                {
                                                    ChildTag.IsChecked = CheckState.Checked;
                                                }
                                            }
                                        }
                                    }

                                    // Recursion uses the same NodeCheck and also walks the child's
                                    // later siblings.
                                    if (ChildTag.IsChecked == CheckState.Indeterminate)
                                    {
                                        this.TraverseColTreeForBkSetSmart(SelNode.Children[k], NodeCheck, ref EnumSet, ref EnumTempSet);
                                    }
                                    else if (this.EnumRefPathSet.Contains(ChildTag.ItemPath) && ChildTag.Parent.ItemPath != "My Local")
                                    {
                                        this.TraverseColTreeForBkSetSmart(SelNode.Children[k], NodeCheck, ref EnumSet, ref EnumTempSet);
                                    }

                                    // A checked child is added only when its parent is not
                                    // checked.
                                    if (ChildTag.IsChecked == CheckState.Checked && ChildTag.Parent.IsChecked != CheckState.Checked)
                                    {
                                        if (SelNode.Tree.Root.Children[0].ToString() == "My Account" || SelNode.Tree.Root.Children[0].ToString() == "My Device" || SelNode.Tree.Root.Children[0].ToString() == "My Trash")
                                        {
                                            string temp = string.Empty;
                                            string size = string.Empty;
                                            string sVersion = string.Empty;
                                            if (ChildTag.IsFile)
                                            {
                                                if (MainUI != null)
                                                {
                                                    size = Util.GetProperBytes(ChildTag.Size);
                                                    sVersion = ChildTag.Version;
                                                }
                                                else
                                                {
                                                    size = "0";
                                                }

                                                // In a snapshot search on a dedup server the version
                                                // is appended. For example, version "7" gives
                                                // ItemPath + "_IBVER007:" + size. Otherwise the
                                                // entry is ItemPath + ":" + size.
                                                if (UtilDedup.Instance.IsDedupServer && MainUI.IsSnapshotSearch)
                                                {
                                                    temp = ChildTag.ItemPath + "_IBVER" + sVersion.PadLeft(3, '0') + ":" + size;
                                                }
                                                else
                                                {
                                                    temp = ChildTag.ItemPath + ":" + size;
                                                }

                                                temp = temp.Replace(@"\", "/");
                                                // File entries are added only if absent, while
                                                // folder entries below are always appended. The
                                                // Distinct at the end removes repeats.
                                                if (!EnumSet.Contains(@"/" + temp))
                                                {
                                                    EnumSet.Add(@"/" + temp);
                                                }
                                            }
                                            else
                                            {
                                                temp = ChildTag.ItemPath;
                                                temp = temp.Replace(@"\", "/");
                                                EnumSet.Add(@"/" + temp + @"/");
                                            }
                                        }
                                        else if (ChildTag.IsFile)
                                        {
                                            EnumSet.Add(ChildTag.ItemPath);
                                        }
                                        else
                                        {
                                            // A local checked folder is split up when an unchecked
                                            // reference node lies under it. For example, with
                                            // "C:\Users" checked and a reference node
                                            // "C:\Users\Public" unchecked, the folder is expanded,
                                            // marked partly checked, walked and collapsed again.
                                            // Otherwise "C:\Users\" is added.
                                            int tfindl = 0;
                                            for (int c = 0; c < this.EnumNodeRefPathSet.Count; c++)
                                            {
                                                if (this.EnumNodeRefPathSet[c].ToString().Length > ChildTag.ItemPath.ToString().Length)
                                                {
                                                    if (this.EnumNodeRefPathSet[c].ToString().Substring(0, ChildTag.ItemPath.ToString().Length) == ChildTag.ItemPath.ToString() && ((BaseItem)this.EnumNodeRefPathSet[c].Tag).IsChecked == CheckState.Unchecked)
                                                    {
                                                        SelNode.Children[k].Expand();
                                                        ChildTag.IsChecked = CheckState.Indeterminate;
                                                        this.TraverseColTreeForBkSetSmart(SelNode.Children[k], NodeCheck, ref EnumSet, ref EnumTempSet);
                                                        SelNode.Children[k].Collapse();
                                                        tfindl = 1;
                                                    }
                                                }
                                            }

                                            if (tfindl == 0)
                                            {
                                                EnumSet.Add(ChildTag.ItemPath + @"\");
                                            }
                                        }
                                    }
                                }
                            }

                            SelNode = SelNode.NextNode;
                        }
                        while (SelNode != null);
                    }

                    // Because EnumSet is passed by ref, the de-duplicated list replaces the
                    // caller's variable, and each recursive level's caller as well.
                    if (EnumSet.Count > 1)
                    {
                        EnumSet = EnumSet.Distinct().ToList();
                    }
                }
            }
            catch (Exception _Exception)
            {
                // The label is the method name, which the other traversals also use.
                this.Write_Trace("TraverseColTreeForBkSetSmart failed." + _Exception.ToString());
            }
        }
        #endregion File Traversal For BK set.

        /// <summary>
        /// UNCHECK COL TREE ITEMS WHICH ARE NOT AVAILABLE
        /// Uncheks the col tree.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        public void UncheckColTree(TreeView.Controls.Tree.TreeNodeAdv SelNode)
        {
            // Checks only SelNode itself, not its siblings. Descent happens only through partly
            // checked children.
            try
            {
                if (SelNode != null)
                {
                    BaseItem Tag;
                    int l;
                    bool bVal = false;
                    Tag = (BaseItem)SelNode.Tag;
                    if (Tag.IsChecked == CheckState.Indeterminate)
                    {
                        string temp = string.Empty;

                        // Uses the key rule from the backup walk: name plus "\", or a drive letter
                        // plus ":\".
                        if (Tag.ToString().Length > 1)
                        {
                            temp = Tag.ToString() + @"\";
                        }
                        else
                        {
                            temp = Tag.ToString() + @":\";
                        }

                        foreach (string tmp in this.EnumBkupSet)
                        {
                            // A partly checked node stays partly checked while any EnumBkupSet
                            // entry, with or without a trailing "\", contains its key. For
                            // example, "C:\Data" plus "\" contains the key "C:\Data\".
                            if (tmp.IndexOf(temp) >= 0 || (tmp + @"\").IndexOf(temp) >= 0)
                            {
                                bVal = true;
                                break;
                            }
                        }

                        if (!bVal)
                        {
                            Tag.IsChecked = CheckState.Unchecked;
                        }

                        // Children are checked even when the node itself was just unchecked.
                        for (l = 0; l < SelNode.Children.Count; l++)
                        {
                            if (((BaseItem)SelNode.Children[l].Tag).IsChecked == CheckState.Indeterminate)
                            {
                                this.UncheckColTree(SelNode.Children[l]);
                            }
                        }
                    }
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("UncheckColTree failed." + _Exception.ToString());
            }
        }

        /// <summary>
        /// RESTORE FILES ENUMERATION
        /// Traverses the spl folder.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        /// <param name="NodeToCheck">The node to check.</param>
        public void TraverseSplFolder(TreeView.Controls.Tree.TreeNodeAdv SelNode, TreeView.Controls.Tree.TreeNodeAdv NodeToCheck)
        {
            // Walks SelNode's siblings until the first one whose Tag text appears inside
            // NodeToCheck's text. That node takes NodeToCheck's state, and the walk stops there.
            try
            {
                if (SelNode != null)
                {
                    do
                    {
                        BaseItem Tag = (BaseItem)SelNode.Tag;

                        if (((object)NodeToCheck).ToString().Contains(Tag.ToString()))
                        {
                            // The matched node copies NodeToCheck's state. If the result is
                            // Checked, its partly checked children get the same treatment.
                            Tag.IsChecked = ((BaseItem)NodeToCheck.Tag).IsChecked;
                            if (Tag.IsChecked == CheckState.Checked)
                            {
                                Tag.IsChecked = ((BaseItem)NodeToCheck.Tag).IsChecked;

                                for (int k = 0; k < SelNode.Children.Count; k++)
                                {
                                    BaseItem tempItem = (BaseItem)SelNode.Children[k].Tag;
                                    if (tempItem.IsChecked == CheckState.Indeterminate)
                                    {
                                        this.TraverseSplFolder(SelNode.Children[k], NodeToCheck);
                                    }
                                }

                                // All three states end with a break, so only the first matching
                                // sibling is ever updated.
                                break;
                            }
                            else if (Tag.IsChecked == CheckState.Unchecked)
                            {
                                break;
                            }
                            else if (Tag.IsChecked == CheckState.Indeterminate)
                            {
                                break;
                            }
                        }

                        SelNode = SelNode.NextNode;
                    }
                    while (SelNode != null);
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("TraverseSplFolder failed." + _Exception.ToString());
            }
        }

        #region File Traversal For Restore, Search and Deletion.

        /// <summary>
        /// Uncheks the delete bk set.
        /// </summary>
        /// <param name="SelNode">The sel node.</param>
        /// <param name="EnumDelItemSet">The enum delete item set.</param>
        /// <param name="EnumSet">The enum set.</param>
        /// <param name="IsRestoreTree">if set to <c>true</c> [is restore tree].</param>
        public void UncheckDeleteBkSet(TreeView.Controls.Tree.TreeNodeAdv SelNode, List<string> EnumDelItemSet, ref List<string> EnumSet, bool IsRestoreTree)
        {
            // Removes deleted items from the check marks. EnumDelItemSet lists deleted paths, and
            // EnumSet is the current selection used to judge partly checked nodes.
            try
            {
                BaseItem Tag, ChildTag;
                bool isDelete = false;

                if (SelNode != null)
                {
                    do
                    {
                        Tag = (BaseItem)SelNode.Tag;

                        // A checked node is marked for clearing when any deleted entry occurs
                        // inside its path. Each later entry re-tests, but a true result is never
                        // reset within the loop.
                        if (Tag.IsChecked == CheckState.Checked)
                        {
                            isDelete = false;
                            foreach (string str in EnumDelItemSet)
                            {
                                if (Tag.ToString().Length > 1)
                                {
                                    // Multi-character names are tested as ItemPath plus "\". In
                                    // restore trees an entry with its slashes trimmed also matches
                                    // inside ItemPath. The single "&" evaluates both sides.
                                    if ((Tag.ItemPath + @"\").IndexOf(str) >= 0 || (Tag.ItemPath.IndexOf(str.Trim(new char[] { '/' })) >= 0 & IsRestoreTree))
                                    {
                                        isDelete = true;
                                    }
                                }
                                else
                                {
                                    // A drive letter is tested as ItemPath plus ":\".
                                    if ((Tag.ItemPath + @":\").IndexOf(str) >= 0)
                                    {
                                        isDelete = true;
                                    }
                                }
                            }

                            // An exact entry unchecks the node and then recomputes its ancestors
                            // through ParentCheck.
                            if (EnumDelItemSet.Contains(Tag.ItemPath))
                            {
                                Tag.IsChecked = CheckState.Unchecked;

                                this.ParentCheck(SelNode);
                            }

                            // Clears a matched node and goes into any child that is not already
                            // unchecked.
                            if (isDelete)
                            {
                                Tag.IsChecked = CheckState.Unchecked;
                                for (int k = 0; k < SelNode.Children.Count; k++)
                                {
                                    ChildTag = (BaseItem)SelNode.Children[k].Tag;
                                    if (ChildTag.IsChecked != CheckState.Unchecked)
                                    {
                                        this.UncheckDeleteBkSet(SelNode.Children[k], EnumDelItemSet, ref EnumSet, IsRestoreTree);
                                    }
                                }
                            }
                        }
                        else if (Tag.IsChecked == CheckState.Indeterminate)
                        {
                            // Starts as true, so with an empty EnumSet a partly checked node is
                            // always cleared.
                            isDelete = true;
                            string temp = string.Empty;
                            // Local trees use the backslash and drive key. Restore trees use the
                            // slash form with files cut at their last ':'.
                            if (!IsRestoreTree)
                            {
                                if (Tag.ToString().Length > 1)
                                {
                                    temp = Tag.ToString() + @"\";
                                }
                                else
                                {
                                    temp = Tag.ToString() + @":\";
                                }
                            }
                            else
                            {
                                temp = Tag.ItemPath.Replace('\\', '/');
                                if (!temp.StartsWith("/"))
                                {
                                    temp = "/" + temp;
                                }

                                if (!Tag.IsFile)
                                {
                                    if (!temp.EndsWith("/"))
                                    {
                                        temp += "/";
                                    }
                                }

                                if (Tag.IsFile)
                                {
                                    int tempInt = temp.LastIndexOf(':');
                                    if (tempInt >= 0)
                                    {
                                        temp = temp.Remove(tempInt);
                                    }
                                }
                            }

                            // The node keeps its partial state only while some EnumSet entry
                            // contains its key. The first such entry ends the search.
                            foreach (string str in EnumSet)
                            {
                                if (str.IndexOf(temp) < 0)
                                {
                                    isDelete = true;
                                }
                                else
                                {
                                    isDelete = false;
                                    break;
                                }
                            }

                            if (isDelete)
                            {
                                Tag.IsChecked = CheckState.Unchecked;
                            }

                            // Partly checked children are walked first. Checked children are then
                            // tested against the deleted entries.
                            for (int k = 0; k < SelNode.Children.Count; k++)
                            {
                                ChildTag = (BaseItem)SelNode.Children[k].Tag;
                                if (ChildTag.IsChecked == CheckState.Indeterminate)
                                {
                                    this.UncheckDeleteBkSet(SelNode.Children[k], EnumDelItemSet, ref EnumSet, IsRestoreTree);
                                }

                                if (ChildTag.IsChecked == CheckState.Checked)
                                {
                                    isDelete = false;
                                    foreach (string str in EnumDelItemSet)
                                    {
                                        // Same match as for checked nodes, but restore trees
                                        // convert the child's path to forward slashes first.
                                        if ((ChildTag.ItemPath + @"\").IndexOf(str) >= 0 || (ChildTag.ItemPath.Replace('\\', '/').IndexOf(str.Trim(new char[] { '/' })) >= 0 & IsRestoreTree))
                                        {
                                            isDelete = true;
                                        }
                                    }

                                    if (isDelete)
                                    {
                                        // The subtree is cleared before the child itself is
                                        // unchecked.
                                        this.UncheckDeleteBkSet(SelNode.Children[k], EnumDelItemSet, ref EnumSet, IsRestoreTree);
                                        ChildTag.IsChecked = CheckState.Unchecked;
                                    }

                                    // Exact matches, in backslash form or (for restore trees)
                                    // slash form, uncheck the child and update its ancestors.
                                    if (EnumDelItemSet.Contains(ChildTag.ItemPath) || (EnumDelItemSet.Contains(ChildTag.ItemPath.Replace('\\', '/')) & IsRestoreTree))
                                    {
                                        ChildTag.IsChecked = CheckState.Unchecked;

                                        this.ParentCheck(SelNode.Children[k]);
                                    }
                                }
                            }
                        }

                        SelNode = SelNode.NextNode;
                    }
                    while (SelNode != null);
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("UncheckDeleteBkSet failed." + _Exception.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Uns the check tree view.
        /// </summary>
        /// <param name="_treeview">The treeview.</param>
        public void UnCheckTreeView(TreeView.Controls.Tree.TreeViewAdv _treeview)
        {
            // Clears every checked or partly checked branch in the tree, starting from the first
            // top-level node and its siblings.
            try
            {
                // An empty root throws here, and the catch logs it.
                TreeView.Controls.Tree.TreeNodeAdv m_node = _treeview.Root.Children[0];
                if (m_node != null)
                {
                    this.UnCheckAll(m_node);
                }
            }
            catch (Exception _Exception)
            {
                this.Write_Trace("UnCheckTreeView" + _Exception.Message);
            }
        }

        /// <summary>
        /// Write_Traces the specified string.
        /// </summary>
        /// <param name="str">The string.</param>
        public void Write_Trace(string str)
        {
            // Creates a new GlobalOperation and Util on each call, using the log path. Any failure
            // while logging is swallowed, so tracing never throws into the calling method.
            try
            {
                GlobalOperation globalObj = new GlobalOperation();
                Util u = new Util(globalObj.sLogPath, globalObj.sEXEPath);
                u.Write_Trace(str);
            }
            catch
            {
            }
        }
    }
}
