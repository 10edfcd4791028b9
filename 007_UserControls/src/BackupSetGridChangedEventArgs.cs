/*
 * Event data reporting a change to a backup set grid: which item strings changed, and what kind of
 * change it was as a BackupSetChangeType.
 */
using System;
using System.Collections.Generic;
using IDComponent.MFTEnumeration;


namespace UserControls
{
    public class BackupSetGridChangedEventArgs : System.EventArgs
    {
        private List<string> modifiedItems;
        private BackupSetChangeType gridChangeType;

        #region PUBLIC_PROPERTIES

        public List<string> ModifiedItems
        {
            get
            {
                return modifiedItems;
            }
            set
            {
                modifiedItems = value;
            }
        }
        public BackupSetChangeType GridChangeType
        {
            get
            {
                return gridChangeType;
            }
            set
            {
                gridChangeType = value;
            }
        }

        #endregion//PUBLIC_PROPERTIES
        
        /// <summary>
        /// Keeps the caller's list itself rather than a copy, and both properties stay settable, so
        /// any handler sharing this instance can replace either value.
        /// </summary>
        public BackupSetGridChangedEventArgs(List<string> items, BackupSetChangeType changeType)
        {
            this.modifiedItems = items;
            GridChangeType = changeType;
        }
    }
}
