using System;
using System.Collections.Generic;
using Client.TreeViews;
namespace Client.Utility
{
    public static class Extensions
    {
        /// <summary>
        /// Sorts in place by Name among items of the same runtime type; any exception during
        /// sorting is swallowed and the list is left as it is.
        /// </summary>
        public static void SortEx(this List<Client.TreeViews.BaseItem> lst)
        {
            try
            {
                lst.Sort((left,right) => 
                { 
                    // Items of different types always compare as -1 in both directions, which
                    // breaks the consistency List.Sort expects, so the mixed-type order is not
                    // defined and the sort may throw, which the catch hides.
                    int res = -1;
                    if (left.GetType() == right.GetType())
                    {
                        res = left.Name.CompareTo(right.Name);
                    }
                    return res;

                });
            }
            catch (Exception)
            {
            }
        }
    }
}
