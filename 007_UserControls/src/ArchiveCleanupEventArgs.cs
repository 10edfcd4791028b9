/*
 * Event data carrying a list of selected item strings, held by reference rather than copied, so
 * later changes to that list show through SelectedItems.
 */
using System;
using System.Collections.Generic;

namespace UserControls
{
    public class ArchiveCleanupEventArgs : EventArgs
    {
        List<string> _selectedItems;
        
        public List<string> SelectedItems
        {
            get
            {
                return _selectedItems;
            }
        }

        public ArchiveCleanupEventArgs(List<string> lstItems)
        {
            _selectedItems = lstItems;
        }
    }
}
