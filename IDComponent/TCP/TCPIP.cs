using IDComponent.TCP;

namespace IDComponent
{
    /// <summary>Holds the service's one <see cref="TCPServer"/>.</summary>
    public static class TCPIP
    {
        private static readonly TCPServer instance = new TCPServer();

        /// <summary>The service's TCP server; <see cref="TCPServer.Start"/> makes it listen.</summary>
        public static TCPServer Instance
        {
            get { return instance; }
        }
    }
}
