/*
 * Event data carrying a list of item strings, stored by reference rather than copied, which a
 * handler can also swap out through the setter.
 */
using System;
using System.Collections.Generic;

namespace UserControls
{
    public class PermissionDeniedBackupSetAddedEventArgs : EventArgs
    {
        private List<string> permissionDeniedItems;
        public List<string> PermissionDeniedItems
        {
            get
            {
                return permissionDeniedItems;
            }
            set
            {
                permissionDeniedItems = value;
            }
        }
        public PermissionDeniedBackupSetAddedEventArgs(List<string> items)
        {
            this.permissionDeniedItems = items;
        }
    }
}
