namespace RemoteManagement.RemoteManageUtil
{
    /// <summary>
    /// Structure that holds the request information in orde to query the server.
    /// </summary>
    public class WebsockRequest
    {
        /// <summary>
        /// Gets or sets channeltype . <br />
        /// </summary>
        public ChannelType  channeltype { get; set; }

        /// <summary>
        /// Gets or sets profilename. <br />
        /// </summary>
        public string profilename { get; set; }

        /// <summary>
        /// Gets or sets username. <br />
        /// </summary>
        public string username { get; set; }

        /// <summary>
        /// Gets or sets the actual request query. <br />
        /// </summary>
        public string request { get; set; }
    }


}
