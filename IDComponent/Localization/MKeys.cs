namespace IDComponent.Localization
{
    /// <summary>
    /// English texts of message keys, for keys the chosen language has no text for. The MSG_LOG_
    /// texts are the summary lines of a session log; {0} takes the operation ("backup" or
    /// "restore").
    /// </summary>
    public class MKeys
    {
        public const string MSG_LOG_BKP_UNEXP_ERR = "The {0} ended with an unexpected error.";
    }
}
