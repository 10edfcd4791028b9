/*
 * Orders tree nodes by the date text in each node's BaseItem tag, parsed with DateTime.Parse under
 * the current culture.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TreeView.Controls.Tree;
using Client.TreeViews;

namespace Client.Forms
{
    public class CompareModifiedDates : IComparer<TreeNodeAdv>
    {
        public int Compare(TreeNodeAdv node1, TreeNodeAdv node2)
        {
            try
            {
                BaseItem item1 = node1.Tag as BaseItem;
                BaseItem item2 = node2.Tag as BaseItem;
                
                DateTime itemDate1;
                
                itemDate1 = DateTime.Parse(item1.Date);

                return itemDate1.CompareTo(DateTime.Parse(item2.Date));
            }
            catch (Exception)
            {
                // Any failure, such as a tag that is not a BaseItem or a missing or unparseable
                // date, makes the pair compare equal.
                return 0;
            }
        }
    }
}
