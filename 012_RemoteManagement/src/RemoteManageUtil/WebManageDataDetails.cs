/*
 * Carries one data payload with the user and profile it belongs to and its ChannelType.
 */
namespace RemoteManagement.RemoteManageUtil
{
    public class WebManageDataDetails
    {
        public string Username { get; set; }
        public string ProfileName { get; set; }
        public ChannelType DataType { get; set; }
        public string Data { get; set; }
    }
}
