namespace UserControls
{
    /// <summary>
    /// Lets the user pick a folder in the "My Computer" tree.
    /// </summary>
    public class LocalFolderBrowseDialog : SystemBrowseDialog
    {
        public LocalFolderBrowseDialog()
            : base(false)
        {
        }

        public string SelectedFolder
        {
            get
            {
                return this.folder.FullName;
            }
        }
    }
}
