using System.Collections.Generic;
using System.Runtime;

namespace RemoteManagement.RemoteManageUtil
{
    /// <summary>
    /// Class for carrying the server write response <br />
    /// </summary>
    public class ServerWriteResponse
    {
        /// <summary>
        /// Gets or sets content. <br />
        /// </summary>
        public string content { get; set; }

        private Dictionary<string, string> backupsetDetails = new Dictionary<string, string>();

        /// <summary>
        /// Gets or sets BackupsetDetails. <br />
        /// </summary>
        public Dictionary<string, string> BackupsetDetails
        { 
            get
            {
                return backupsetDetails;
            }
            set
            {
                backupsetDetails = value;
            }
        }       
    }
}
