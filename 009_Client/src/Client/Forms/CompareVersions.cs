/*
 * Orders tree nodes by the integer value of their BaseItem Version text. It also holds a version's
 * name and index string, both fixed when the object is constructed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TreeView.Controls.Tree;
using Client.TreeViews;

namespace Client.Forms
{
    public class CompareVersions : IComparer<TreeNodeAdv>
    {
        public int Compare(TreeNodeAdv node1, TreeNodeAdv node2)
        {
            try
            {
                BaseItem item1 = node1.Tag as BaseItem;
                BaseItem item2 = node2.Tag as BaseItem;

                // The comparison is numeric, so "10" sorts after "9". Non-numeric or out-of-range
                // text makes int.Parse throw, and the catch then treats the pair as equal.
                int itemDate1 = int.Parse(item1.Version);
                int itemDate2 = int.Parse(item2.Version);

                return itemDate1.CompareTo(itemDate2);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
    public class VersionDetails
    {
        private string versionString;
        private string versionIndex;
        public VersionDetails(string versionName, string versionIndex)
        {
            this.versionString = versionName;
            this.versionIndex = versionIndex;
        }
        public string VersionString
        {
            get { return versionString; }
        }
        public string VersionIndex
        {
            get { return versionIndex; }
        }
    }
}
