/*
 * Event data for a drag-and-drop with one flag, IsSharedPath, that handlers can both read and
 * overwrite.
 */
using System;

namespace UserControls
{
    public class ItemDragDroppedEventArgs : EventArgs
    {
        private bool isSharedPath;
        public ItemDragDroppedEventArgs(bool sharedPath)
        {
            isSharedPath = sharedPath;
        }

        public bool IsSharedPath
        {
            get { return isSharedPath; }
            set { isSharedPath = value; }
        }

        


    }
}
