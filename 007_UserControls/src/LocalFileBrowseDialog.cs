using System.Collections.Generic;

namespace UserControls
{
    /// <summary>
    /// Lets the user pick a file, or several checked files when IsMultiSelect is set, in the
    /// "My Computer" tree.
    /// </summary>
    public class LocalFileBrowseDialog : SystemBrowseDialog
    {
        public LocalFileBrowseDialog()
            : base(true)
        {
        }

        public bool IsMultiSelect
        {
            get
            {
                return this.IsMultiSelectEnabled;
            }
            set
            {
                this.IsMultiSelectEnabled = value;
            }
        }

        public new string FileName
        {
            get
            {
                return base.FileName;
            }
        }

        public List<string> FileNames
        {
            get
            {
                return this.fileNames;
            }
        }
    }
}
