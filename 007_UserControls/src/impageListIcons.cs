namespace UserControls
{
    /// <summary>
    /// Indexes of the images in the browse dialog's image list, in the order of its keys.
    /// </summary>
    internal enum impageListIcons
    {
        imgRootNode,
        imgDriveNode,
        imgNetworkNode,
        imgFolderNode,
        imgFileNode
    }
}
