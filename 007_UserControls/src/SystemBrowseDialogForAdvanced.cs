namespace UserControls
{
    /// <summary>
    /// The browse dialog that the advanced backup screens derive their folder and file pickers
    /// from; it is the same "My Computer" tree as SystemBrowseDialog.
    /// </summary>
    public abstract class SystemBrowseDialogForAdvanced : SystemBrowseDialog
    {
        protected SystemBrowseDialogForAdvanced(bool isfilebrowse)
            : base(isfilebrowse)
        {
        }
    }
}
