using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IDComponent.Utility;

namespace IDComponent.TCP
{
    /// <summary>
    /// One program's connection to the service's TCP server on 127.0.0.1 (port from
    /// <see cref="TCPServer.Port"/>). The connection is made by the first
    /// <see cref="SendMessage"/>; <see cref="clientConnected"/> is raised before that message
    /// goes out, so a handler can register first. When the service goes away,
    /// <see cref="clientDisconnected"/> and <see cref="ServerStopped"/> are raised and the next
    /// <see cref="SendMessage"/> connects again.
    /// </summary>
    public class TCPClient
    {
        private readonly object m_ConnectLock = new object();
        private readonly object m_SendLock = new object();
        private TcpClient m_Client;
        private NetworkStream m_Stream;

        /// <summary>Raised when a connection to the service has been made.</summary>
        public event EventHandler<EventArgs> clientConnected;

        /// <summary>Raised when the service closed the connection.</summary>
        public event EventHandler<EventArgs> clientDisconnected;

        /// <summary>Raised when the service closed the connection (it stopped).</summary>
        public event EventHandler<EventArgs> ServerStopped;

        /// <summary>Raised when the service tells this program to close (CloseTray).</summary>
        public event EventHandler<EventArgs> CloseApp;

        /// <summary>Raised, on the connection's thread, for each message from the service.</summary>
        public event MessageReceivedEventHandler MessageReceived;

        /// <summary>
        /// Sends a message to the service, connecting first when needed. A message without a
        /// profile gets this program's profile. Without a service the message is dropped.
        /// </summary>
        public void SendMessage(TCPMessage message)
        {
            if (message == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(message.ProfileName))
            {
                message.ProfileName = OwnProfile;
            }
            NetworkStream stream = Connect();
            if (stream == null)
            {
                TCPServer.WriteLog("No connection to the service, not sent: " + message.GetType().Name + Environment.NewLine);
                return;
            }
            try
            {
                lock (m_SendLock)
                {
                    MessageSerializer.Write(stream, message);
                }
            }
            catch (Exception ex)
            {
                TCPServer.WriteLog("Sending " + message.GetType().Name + " failed: " + ex.Message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Closes the connection without raising <see cref="ServerStopped"/>; the next
        /// <see cref="SendMessage"/> connects again.
        /// </summary>
        public void StopListening()
        {
            TcpClient client;
            lock (m_ConnectLock)
            {
                client = m_Client;
                m_Client = null;
                m_Stream = null;
            }
            if (client != null)
            {
                client.Close();
            }
        }

        /// <summary>The profile of this program, as the messages carry it.</summary>
        private static string OwnProfile
        {
            get { return Util.StripSpecialChars(Util.GetCurrentProfilename()); }
        }

        /// <summary>The open stream, connecting when there is none; null without a service.</summary>
        private NetworkStream Connect()
        {
            NetworkStream stream;
            lock (m_ConnectLock)
            {
                if (m_Stream != null)
                {
                    return m_Stream;
                }
                TcpClient client = new TcpClient();
                try
                {
                    client.Connect(IPAddress.Loopback, TCPServer.Port);
                }
                catch (SocketException)
                {
                    client.Close();
                    return null;
                }
                client.NoDelay = true;
                m_Client = client;
                m_Stream = stream = client.GetStream();
                Thread listener = new Thread(() => Listen(client, stream));
                listener.IsBackground = true;
                listener.Name = "TCPClient";
                listener.Start();
            }
            Raise(clientConnected);
            return stream;
        }

        /// <summary>Reads the messages of one connection until it closes.</summary>
        private void Listen(TcpClient client, NetworkStream stream)
        {
            try
            {
                TCPMessage message;
                while ((message = MessageSerializer.Read(stream)) != null)
                {
                    Dispatch(message);
                }
            }
            catch (Exception)
            {
                // A closed or broken connection ends the loop like an orderly close.
            }
            bool lost;
            lock (m_ConnectLock)
            {
                lost = m_Client == client;
                if (lost)
                {
                    m_Client = null;
                    m_Stream = null;
                }
            }
            client.Close();
            if (lost)
            {
                Raise(clientDisconnected);
                Raise(ServerStopped);
            }
        }

        /// <summary>
        /// Hands a message to the handlers. A message for another profile is skipped; CloseTray
        /// raises <see cref="CloseApp"/> and then ends the connection, so that the next
        /// <see cref="SendMessage"/> connects again and <see cref="clientConnected"/> registers anew.
        /// </summary>
        private void Dispatch(TCPMessage message)
        {
            if (message.IsProfileSpecific && !string.IsNullOrEmpty(message.ProfileName)
                && string.Compare(message.ProfileName, OwnProfile, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return;
            }
            try
            {
                TCPCommand command = message as TCPCommand;
                if (command != null && command.Command == Commands.CloseTray)
                {
                    Raise(CloseApp);
                    StopListening();
                }
                else if (MessageReceived != null)
                {
                    MessageReceived(this, message);
                }
            }
            catch (Exception ex)
            {
                TCPServer.WriteLog("Handling " + message.GetType().Name + " failed: " + ex + Environment.NewLine);
            }
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            try
            {
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                TCPServer.WriteLog("TCP client event handler failed: " + ex + Environment.NewLine);
            }
        }
    }

    /// <summary>Holds the one <see cref="TCPClient"/> of a program.</summary>
    public static class TCPClientWrapper
    {
        private static readonly TCPClient instance = new TCPClient();

        /// <summary>The program's connection to the service.</summary>
        public static TCPClient Instance
        {
            get { return instance; }
        }
    }
}
