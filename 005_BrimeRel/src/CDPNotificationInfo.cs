/*
 * Carries a changed file's name and its CDPChangeType inside EventArgs; ToString joins them as the
 * name, ">>" and the action's number, e.g. "a.txt>>2".
 */
namespace BrimeRel
{
    public class CDPNotificationInfo
    {
        public string FileName { get; set; }

        public CDPChangeType Action { get; set; }

        public override string ToString()
        {
            return FileName + ">>" + (int)Action;
        }
    }


    public class CDPNotificationEvent : System.EventArgs
    {
        public CDPNotificationInfo CDPNotification { get; set; }
    }
}
