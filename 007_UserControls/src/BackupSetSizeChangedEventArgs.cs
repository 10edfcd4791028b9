/*
 * Event data naming a backup set and its size, both as plain strings passed through unchanged;
 * nothing here parses or checks the size text.
 */
using System;

namespace UserControls
{
    public class BackupSetSizeChangedEventArgs : EventArgs
    {
        private string _size;
        private string _backupsetName;

        public BackupSetSizeChangedEventArgs(string size, string backupsetName)
        {
            _size = size;
            _backupsetName = backupsetName;
        }

        public string Size
        {
            get { return _size; }
        }

        public string BackupSetName
        {
            get { return _backupsetName; }
        }
        
    }

   
}
