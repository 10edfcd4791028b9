using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IDComponent.AppResource;
using IDComponent.Utility;

namespace IDComponent.TCP
{
    /// <summary>
    /// The service's side of the local channel: listens on 127.0.0.1 at <see cref="Port"/>,
    /// answers the clients' pings, passes every message it gets to <see cref="MessageReceived"/>
    /// and on to the other clients, and sends the service's own messages to all of them.
    /// </summary>
    /// <remarks>
    /// Routing, as the receivers' handlers expect it:
    /// <list type="bullet">
    /// <item>Register, MainUI and REGISTERCLIENT name the sender (TRAY, MAINUI, CONTEXTMENU).</item>
    /// <item>Ping is answered with VersionInfoDetailsBackground, ECHOFROMCLIENT with
    /// OperationCompleted, each with the same contents.</item>
    /// <item>A command whose contents name a window of the tray (WM_PREF, WM_PREF_PROXY,
    /// WM_PREF_EXCL, WM_ERR_REP, WM_SCH_PROG, MainAppMin) reaches the tray as that command;
    /// CloseTray reaches only the tray; ShowProgress reaches the others as BackupShowProgress.</item>
    /// <item>An <see cref="ApplicationCommand"/> is run by <see cref="ServerOperationsManager"/>.</item>
    /// <item>An <see cref="AdvanceBackupRequest"/> reaches no other client: the service answers it.</item>
    /// <item>Anything else reaches every other client unchanged.</item>
    /// </list>
    /// </remarks>
    public class TCPServer
    {
        private static readonly object s_LogLock = new object();

        private static readonly Commands[] TrayWindowCommands =
        {
            Commands.WM_PREF, Commands.WM_PREF_PROXY, Commands.WM_PREF_EXCL,
            Commands.WM_ERR_REP, Commands.WM_SCH_PROG, Commands.MainAppMin
        };

        private readonly object m_ClientsLock = new object();
        private readonly List<Connection> m_Clients = new List<Connection>();
        private TcpListener m_Listener;

        /// <summary>Raised for each message a client sends, on that client's thread.</summary>
        public event MessageReceivedEventHandler MessageReceived;

        /// <summary>Raised after the service sent one of its own messages to the clients.</summary>
        public event EventHandler<MessageEventArgs> ServerMessageSent;

        /// <summary>The port of the channel on 127.0.0.1: the resource "TCPPort".</summary>
        public static int Port
        {
            get { return int.Parse(ResourceDictionary.Resources.GetResource("TCPPort")); }
        }

        /// <summary>Starts listening; a second call does nothing.</summary>
        public void Start()
        {
            lock (m_ClientsLock)
            {
                if (m_Listener != null)
                {
                    return;
                }
                m_Listener = new TcpListener(IPAddress.Loopback, Port);
                m_Listener.Start();
            }
            Thread acceptThread = new Thread(AcceptClients);
            acceptThread.IsBackground = true;
            acceptThread.Name = "TCPServer";
            acceptThread.Start();
            WriteTrace("Server started on port " + Port);
        }

        /// <summary>Stops listening and closes the clients' connections; <see cref="Start"/> listens again.</summary>
        public void Stop()
        {
            TcpListener listener;
            List<Connection> clients;
            lock (m_ClientsLock)
            {
                listener = m_Listener;
                m_Listener = null;
                clients = new List<Connection>(m_Clients);
                m_Clients.Clear();
            }
            if (listener != null)
            {
                listener.Stop();
            }
            foreach (Connection client in clients)
            {
                client.Close();
            }
            WriteTrace("Server stopped");
        }

        /// <summary>Sends one of the service's messages to the clients.</summary>
        public void SendMessage(TCPMessage message)
        {
            if (message == null)
            {
                return;
            }
            Deliver(message, null);
            EventHandler<MessageEventArgs> handler = ServerMessageSent;
            if (handler != null)
            {
                handler(this, new MessageEventArgs(message));
            }
        }

        /// <summary>Runs a job that a client or the service asks for.</summary>
        public void ProcessApplicationCommands(string profileName, ApplicationCommand command)
        {
            ServerOperationsManager.Instance.Process(profileName, command);
        }

        /// <summary>Appends a line to the channel's log (TCPLog.txt in the common folder).</summary>
        public static void WriteLog(string message)
        {
            Append("TCPLog.txt", message);
        }

        /// <summary>Appends a line to the channel's trace (TCPTrace.txt in the common folder).</summary>
        public static void WriteTrace(string message)
        {
            Append("TCPTrace.txt", message + Environment.NewLine);
        }

        private static void Append(string fileName, string message)
        {
            try
            {
                string folder = Path.Combine(Util.GetLocalPath(), Util.IBCOMMON);
                lock (s_LogLock)
                {
                    Directory.CreateDirectory(folder);
                    File.AppendAllText(Path.Combine(folder, fileName), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message);
                }
            }
            catch (Exception)
            {
                // Logging never stops the channel.
            }
        }

        private void AcceptClients()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = m_Listener.AcceptTcpClient();
                }
                catch (Exception ex)
                {
                    WriteLog("Server stopped accepting: " + ex.Message + Environment.NewLine);
                    return;
                }
                client.NoDelay = true;
                Connection connection = new Connection(client);
                lock (m_ClientsLock)
                {
                    m_Clients.Add(connection);
                }
                Thread reader = new Thread(() => Listen(connection));
                reader.IsBackground = true;
                reader.Name = "TCPServer client";
                reader.Start();
            }
        }

        private void Listen(Connection connection)
        {
            try
            {
                TCPMessage message;
                while ((message = MessageSerializer.Read(connection.Stream)) != null)
                {
                    try
                    {
                        Handle(connection, message);
                    }
                    catch (Exception ex)
                    {
                        WriteLog("Handling " + message.GetType().Name + " failed: " + ex + Environment.NewLine);
                    }
                }
            }
            catch (Exception)
            {
                // A closed or broken connection ends the loop like an orderly close.
            }
            Drop(connection);
        }

        private void Handle(Connection connection, TCPMessage message)
        {
            TCPCommand command = message as TCPCommand;
            if (command != null)
            {
                switch (command.Command)
                {
                    case Commands.Register:
                    case Commands.MainUI:
                    case Commands.REGISTERCLIENT:
                        connection.Name = command.Contents;
                        WriteTrace(command.Contents + " registered");
                        break;
                    case Commands.Ping:
                        connection.Send(new TCPCommand(Commands.VersionInfoDetailsBackground, command.Contents));
                        return;
                    case Commands.ECHOFROMCLIENT:
                        connection.Send(new TCPCommand(Commands.OperationCompleted, command.Contents));
                        return;
                }
            }

            MessageReceivedEventHandler handler = MessageReceived;
            if (handler != null)
            {
                handler(this, message);
            }

            ApplicationCommand applicationCommand = message as ApplicationCommand;
            if (applicationCommand != null)
            {
                ThreadPool.QueueUserWorkItem(state => ProcessApplicationCommands(applicationCommand.ProfileName, applicationCommand));
            }
            else if (message is UpdateNickName)
            {
                ServerOperationsManager.Instance.UpdateMPCName(message.ProfileName, ((UpdateNickName)message).NickName);
            }
            else if (!(message is AdvanceBackupRequest) && (command == null || (command.Command != Commands.Register && command.Command != Commands.MainUI && command.Command != Commands.REGISTERCLIENT)))
            {
                Deliver(message, connection);
            }
        }

        /// <summary>Sends a message to every client but one, as the routing rules say.</summary>
        private void Deliver(TCPMessage message, Connection except)
        {
            string target = null;
            TCPMessage outgoing = message;
            TCPCommand command = message as TCPCommand;
            if (command != null)
            {
                if (!string.IsNullOrEmpty(command.Contents) && Enum.IsDefined(typeof(Commands), command.Contents)
                    && Array.IndexOf(TrayWindowCommands, (Commands)Enum.Parse(typeof(Commands), command.Contents)) >= 0)
                {
                    outgoing = Copy(command, (Commands)Enum.Parse(typeof(Commands), command.Contents));
                    target = ApplicationNames.TRAY;
                }
                else if (command.Command == Commands.CloseTray)
                {
                    target = ApplicationNames.TRAY;
                }
                else if (command.Command == Commands.ShowProgress)
                {
                    outgoing = Copy(command, Commands.BackupShowProgress);
                }
            }

            List<Connection> clients;
            lock (m_ClientsLock)
            {
                clients = new List<Connection>(m_Clients);
            }
            foreach (Connection client in clients)
            {
                if (client == except || (target != null && client.Name != target))
                {
                    continue;
                }
                if (!client.Send(outgoing))
                {
                    Drop(client);
                }
            }
        }

        private static TCPCommand Copy(TCPCommand command, Commands newCommand)
        {
            return new TCPCommand(newCommand, command.Contents)
            {
                ProfileName = command.ProfileName,
                IsProfileSpecific = command.IsProfileSpecific
            };
        }

        private void Drop(Connection connection)
        {
            lock (m_ClientsLock)
            {
                m_Clients.Remove(connection);
            }
            connection.Close();
        }

        /// <summary>One connected client.</summary>
        internal class Connection
        {
            private readonly object m_SendLock = new object();
            private readonly TcpClient m_Client;

            public Connection(TcpClient client)
            {
                m_Client = client;
                Stream = client.GetStream();
            }

            public NetworkStream Stream { get; private set; }

            /// <summary>The name the client registered under; null until it registers.</summary>
            public string Name { get; set; }

            /// <summary>Sends a message; false when the connection is broken.</summary>
            public bool Send(TCPMessage message)
            {
                try
                {
                    lock (m_SendLock)
                    {
                        MessageSerializer.Write(Stream, message);
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            public void Close()
            {
                m_Client.Close();
            }
        }
    }
}
