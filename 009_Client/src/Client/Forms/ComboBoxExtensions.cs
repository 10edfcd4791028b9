/*
 * Adds a ComboBox item-collection check that reports whether any string entry equals a given
 * string, optionally ignoring case.
 */
using System.Windows.Forms;

namespace Client.Forms
{
    public static class ComboBoxExtensions
    {
        public static bool ContainsString(this ComboBox.ObjectCollection collecton, string item, bool ignoreCase)
        {
            foreach (var existingItem in collecton)
            {
                //Check the cast
                string str = existingItem as string;
                // Non-string entries give null from the as-cast and are skipped, so they never
                // match.
                if (str != null)
                {
                    if (string.Compare(str, item, ignoreCase) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
