/*
 * Orders tree nodes by the Name of their BaseItem tags, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TreeView.Controls.Tree;
using Client.TreeViews;

namespace Client.Forms
{
    public class CompareNames : IComparer<TreeNodeAdv>
    {
        public int Compare(TreeNodeAdv node1, TreeNodeAdv node2)
        {
            try
            {
                BaseItem item1 = node1.Tag as BaseItem;
                BaseItem item2 = node2.Tag as BaseItem;
                // With ignoreCase true, "apple" and "Apple" return 0; a null name sorts before any
                // non-null name.
                return string.Compare(item1.Name, item2.Name, true);
            }
            catch (Exception)
            {
                // A missing or non-BaseItem tag makes the nodes compare equal.
                return 0;
            }
        }
    }
}
