/*
 * Plain data holder pairing a device ID and MAC ID with a profile and a selected option, all kept
 * as strings.
 */
namespace RemoteManagement.RemoteManageUtil
{
    public class AdoptedDeviceInfo
    {
        public string DeviceID { get; set; }
        public string MacID { get; set; }
        public string Profile { get; set; }
        public string SelectedOption { get; set; }
    }
}
