using System;

namespace RemoteManagement
{
    /// <summary>
    /// Structure to store the connection params <br />
    /// </summary>
    class ConnectionParams
    {
        public bool proxy;
        public string IP = String.Empty;
        public string port = String.Empty;
        public string http = String.Empty;
        public bool GETMethod = true;
        public bool TLS = true;
        public string data = String.Empty;
        public string operation = String.Empty;
    }
}
