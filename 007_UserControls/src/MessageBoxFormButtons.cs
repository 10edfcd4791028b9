/*
 * Named button layouts that a message-box form can show, ranging from standard sets such as
 * OK/Cancel to combinations such as Upgrade/Close or Locate/Close.
 */
namespace UserControls
{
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
        LocateClose,
        Modifyandtryagain,
        Ok,
        UpgradeCancel,
        OkCancel,
        OkOnly,
        OKOpen,
        OkOverwriteCancel,
        Info
    }
}
