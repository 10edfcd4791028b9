namespace UserControls
{
    /// <summary>
    /// Image index of a partial exclude entry: EXCLUDE marks a file name pattern, MODIFY a folder
    /// name pattern (the file and folder images of imageListFilesDir).
    /// </summary>
    public enum FileExtActions
    {
        EXCLUDE = 0,
        MODIFY = 1
    }
}
