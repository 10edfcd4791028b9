/*
 * Orders file nodes by their BaseItem size text, converted to a byte count by Util.GetSizeinBytes,
 * and returns only -1, 0 or 1.
 */
using System.Collections.Generic;
using System.Collections;
using TreeView.Controls.Tree;
using IDComponent.Utility;
using Client.TreeViews;

namespace Client.Forms
{
    public class CompareSizes : IComparer<TreeNodeAdv>
    {
        public int Compare(TreeNodeAdv node1, TreeNodeAdv node2)
        {
            int returnValue = 0;
            try
            {
                BaseItem item1 = node1.Tag as BaseItem;
                BaseItem item2 = node2.Tag as BaseItem;
                // A folder on either side makes the pair equal, so folders are never ordered by
                // size against anything.
                if (node1.Tag is FolderItem || node2.Tag is FolderItem)
                {
                    return 0;
                }
                long lNode1Size = Util.GetSizeinBytes(item1.Size);
                long lNode2Size = Util.GetSizeinBytes(item2.Size);
                if (lNode1Size > lNode2Size)
                {
                    returnValue = 1;
                }
                else if (lNode1Size < lNode2Size)
                {
                    returnValue = -1;
                }
            }
            catch { }
            // Any exception, such as a null tag or one thrown by the size conversion, leaves the
            // result at 0.
            return returnValue;
        }
    }
}
