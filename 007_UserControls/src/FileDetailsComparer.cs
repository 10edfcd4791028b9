/*
 * Orders FileDetails rows for a sortable file list, choosing the field by a column name and the
 * direction by a SortOrder, both fixed at construction. Sizes are compared as byte counts via
 * Util.GetSizeinBytes, dates as parsed DateTime values, and paths as strings; any other column
 * name falls back to path. Empty values sort before filled ones when ascending and after them when
 * descending.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IDComponent.Utility;

namespace UserControls
{
    public class FileDetailsComparer : IComparer<FileDetails>
    {
        private string column_name;
        private SortOrder sort_order;

        public FileDetailsComparer(string col_name, SortOrder sortorder)
        {
            column_name = col_name;
            sort_order = sortorder;
        }
     
        /// <summary>
        /// Direction is built into the result, so a caller just sorts by it; a negative value means
        /// x comes first in the chosen order.
        /// </summary>
        public int Compare(FileDetails x, FileDetails y)
        {
            // Stays -1 when the sort order is neither Ascending nor Descending and both values
            // are filled.
            int result = -1;

            // A null on either side returns 0, treating it as equal to any row.
            if (x == null || y == null)
            {
                return 0;
            }
            switch (column_name)
            {
                case "Size_Col":
                    // Only when both sizes are filled are they converted, so an empty one never
                    // reaches Util.GetSizeinBytes.
                    if (!string.IsNullOrEmpty(x.Size) && !string.IsNullOrEmpty(y.Size))
                    {
                        if(sort_order == SortOrder.Ascending)
                        {
                            // Descending swaps the operands below instead of negating, giving the
                            // reverse order of the same byte comparison.
                            result = Util.GetSizeinBytes(x.Size).CompareTo(Util.GetSizeinBytes(y.Size));
                        }

                        if(sort_order == SortOrder.Descending)
                        {
                            result = Util.GetSizeinBytes(y.Size).CompareTo(Util.GetSizeinBytes(x.Size));
                        }
                    }
                    else
                    {
                        // With one size empty, ascending puts the empty one first: x empty gives
                        // -1, y empty gives 1.
                        if (sort_order == SortOrder.Ascending)
                        {
                            if (string.IsNullOrEmpty(x.Size) && string.IsNullOrEmpty(y.Size))
                            {
                                return 0;
                            }
                            else if (string.IsNullOrEmpty(x.Size))
                            {
                                return -1;
                            }
                            else if (string.IsNullOrEmpty(y.Size))
                            {
                                return 1;
                            }
                        }

                        // Descending mirrors that, so empties go last; with SortOrder.None neither
                        // block returns and result stays -1.
                        if (sort_order == SortOrder.Descending)
                        {
                            if (string.IsNullOrEmpty(x.Size) && string.IsNullOrEmpty(y.Size))
                            {
                                return 0;
                            }
                            else if (string.IsNullOrEmpty(y.Size))
                            {
                                return -1;
                            }
                            else if (string.IsNullOrEmpty(x.Size))
                            {
                                return 1;
                            }
                        }
                    }
                    break;

                case "Date":
                    if (!string.IsNullOrEmpty(x.Date) && !string.IsNullOrEmpty(y.Date))
                    {
                        if(sort_order == SortOrder.Ascending)
                        {
                            // Convert.ToDateTime parses with the current culture and throws
                            // FormatException for text it can't read, which escapes Compare.
                            result = Convert.ToDateTime(x.Date).CompareTo(Convert.ToDateTime(y.Date));
                        }
                        
                        if(sort_order == SortOrder.Descending)
                        {
                            result = Convert.ToDateTime(y.Date).CompareTo(Convert.ToDateTime(x.Date));
                        }
                    }
                    else
                    {
                        // Same empty handling as sizes: for example, ascending with x.Date empty
                        // and y filled returns -1, and descending returns 1.
                        if (sort_order == SortOrder.Ascending)
                        {
                            if (string.IsNullOrEmpty(x.Date) && string.IsNullOrEmpty(y.Date))
                            {
                                return 0;
                            }
                            else if (string.IsNullOrEmpty(x.Date))
                            {
                                return -1;
                            }
                            else if (string.IsNullOrEmpty(y.Date))
                            {
                                return 1;
                            }
                        }

                        if (sort_order == SortOrder.Descending)
                        {
                            if (string.IsNullOrEmpty(x.Date) && string.IsNullOrEmpty(y.Date))
                            {
                                return 0;
                            }
                            else if (string.IsNullOrEmpty(y.Date))
                            {
                                return -1;
                            }
                            else if (string.IsNullOrEmpty(x.Date))
                            {
                                return 1;
                            }
                        }
                    }
                    break;

                case "Path":
                default:
                    if (!string.IsNullOrEmpty(x.Path) && !string.IsNullOrEmpty(y.Path))
                    {
                        if (sort_order == SortOrder.Ascending)
                        {
                            // String.CompareTo is a culture-sensitive comparison under the current
                            // culture, not an ordinal one.
                            result = x.Path.CompareTo(y.Path);
                        }

                        if (sort_order == SortOrder.Descending)
                        {
                            result = y.Path.CompareTo(x.Path);
                        }
                    }
                    else
                    {
                        // Compares the emptiness flags, with false ordered below true, so an empty
                        // x against a filled y gives false.CompareTo(true) = -1; ascending keeps
                        // -1 and descending flips it to 1. Both empty gives 0, and under
                        // SortOrder.None the unflipped value is used here.
                        int empty = string.IsNullOrEmpty(y.Path).CompareTo(string.IsNullOrEmpty(x.Path));
                        result = sort_order == SortOrder.Descending ? -empty : empty;
                    }
                    break;
            }
            return result;
        }
    }
}
