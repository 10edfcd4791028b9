/*
 * Declares shared types: a callback that receives LinkLabel link-click data, an enum naming button
 * combinations, and an int-backed kind of item.
 */
using System.Windows.Forms;

namespace UserControls
{
    public delegate void MessageBoxLinkClickedHandler(LinkLabelLinkClickedEventArgs linkData);

    public enum MessageBoxFormButtons
    {
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel,
        Close,
        UpgradeContinue,
        LocateLogOpenClose,
        LogOpenClose,
        UpgradeClose,
        RunStopExitCancel,
        LogOpenCloseRTO,
        ContinueCancel,
        LocateClose
    }
    public enum FileType : int
    {
        /// <summary>
        /// Drive is pinned to 0, so Folder casts to 1 and File to 2.
        /// </summary>
        Drive = 0,
        Folder,
        File
    }
}
