using System.Web.Script.Serialization;


namespace RemoteManagement.RemoteManageUtil
{
    public class SendDataDetails
    {
        /// <summary>
        /// Gets or sets profilename. <br />
        /// </summary>
        public string profilename { get; set; }

        /// <summary>
        /// Gets or sets username. <br />
        /// </summary>
        public string username { get; set; }

        /// <summary>
        /// Gets or sets channeltype . <br />
        /// </summary>
        public ChannelType channeltype { get; set; }

        /// <summary>
        /// Gets or sets datatosend. <br />
        /// </summary>
        public string datatosend { get; set; }

        /// <summary>
        /// Gets or sets datatowrite. <br />
        /// </summary>
        public string datatowrite { get; set; }


    }
}
