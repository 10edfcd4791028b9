using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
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
                    // Items of different types keep folders before files, as the listing adds
                    // them, so the comparison stays consistent in both directions as List.Sort
                    // expects.
                    int res = (left is FileItem).CompareTo(right is FileItem);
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

        /// <summary>
        /// The development (English) text of a string shown in the user's language: the entry of
        /// the localized resources that holds this text, read in the invariant culture. A text
        /// that no entry holds comes back unchanged.
        /// </summary>
        public static string Get_Devlopment_String(this string localized)
        {
            try
            {
                ResourceManager manager = IDComponent.Localization.LocalizationResourceManager.Instance.resourceManager;
                ResourceSet set = manager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
                foreach (DictionaryEntry entry in set)
                {
                    if (entry.Value is string && (string)entry.Value == localized)
                    {
                        return manager.GetString((string)entry.Key, CultureInfo.InvariantCulture) ?? localized;
                    }
                }
            }
            catch (Exception)
            {
            }
            return localized;
        }
    }
}
