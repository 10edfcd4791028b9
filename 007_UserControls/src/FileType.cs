/*
 * Kinds of item that a path can denote: a drive, a folder or a file.
 */
namespace UserControls
{
    public enum FileType
    {
        Drive,
        Folder,
        File,
    }
}
