/*
 * Plain data holder for a browser ID with its stage and time, all kept as strings.
 */
namespace RemoteManagement.RemoteManageUtil
{
    public class AdoptedBrowserInfo
    {
        public string BrowserID { get; set; }
        public string Stage { get; set; }
        public string Time { get; set; }
    }
}
