namespace Backup.Forms
{
    /// <summary>
    /// Image index of an exclude list entry in imageListFilesDir: a file or a folder.
    /// </summary>
    public enum LstViewImageFlag
    {
        FILEIMAGE = 0,
        FOLDERIMAGE = 1
    }
}
