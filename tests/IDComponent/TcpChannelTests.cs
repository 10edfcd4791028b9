/*
 * Exercises the local message channel end to end. The shared server singleton is started before
 * every test, and TCPClient instances stand in for the tray and the main window. Collect turns a
 * client's MessageReceived events into a BlockingCollection. Next then takes the first message of
 * the wanted type from that queue, skipping the others, within one overall deadline of Wait. Tests
 * send registration commands before the messages that depend on them. Each test stops its clients
 * at the end.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using IDComponent;
using IDComponent.TCP;
using Xunit;

namespace Tests.IDComponent
{
    /// <summary>
    /// The local channel between the programs: the service's server and the clients over
    /// 127.0.0.1, as the tray, the main window and the service use it.
    /// </summary>
    public class TcpChannelTests
    {
        /// <summary>
        /// One deadline is shared by Next, the CloseTray wait and its polling loop. Anything slower
        /// than ten seconds fails the test, either with a TimeoutException or with a false
        /// assertion.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// xUnit creates a new instance for each test, so Start is called on the same singleton
        /// before every test.
        /// </summary>
        public TcpChannelTests()
        {
            TCPIP.Instance.Start();
        }

        [Fact]
        public void PingOfARegisteredTrayIsAnsweredWithItsToken()
        {
            TCPClient tray = new TCPClient();
            BlockingCollection<TCPMessage> received = Collect(tray);
            // Registration is sent from the clientConnected handler, so it goes out on the
            // connection that the Ping below opens, with no separate send beforehand.
            tray.clientConnected += (sender, e) => tray.SendMessage(new TCPCommand(Commands.Register, "TRAY"));

            tray.SendMessage(new TCPCommand(Commands.Ping, "10:15:00"));

            // Next skips messages of other types until a TCPCommand arrives, so unrelated traffic
            // before the answer does not fail the test.
            TCPCommand answer = Next<TCPCommand>(received);
            Assert.Equal(Commands.VersionInfoDetailsBackground, answer.Command);
            Assert.Equal("10:15:00", answer.Contents);
            tray.StopListening();
        }

        [Fact]
        public void CommandsAndProgressReachTheOtherProgramsUnchanged()
        {
            TCPClient mainUI = new TCPClient();
            TCPClient tray = new TCPClient();
            BlockingCollection<TCPMessage> atTray = Collect(tray);
            // The server's own MessageReceived is collected too. This checks that the pause
            // command reaches the server as well as being forwarded to the tray.
            BlockingCollection<TCPMessage> atServer = new BlockingCollection<TCPMessage>();
            MessageReceivedEventHandler serverHandler = (sender, message) => atServer.Add(message);
            TCPIP.Instance.MessageReceived += serverHandler;
            // ServerMessageSent is recorded so the test can check that the server raises it with
            // the very ProgressResponse object passed to SendMessage (Assert.Same).
            MessageEventArgs sent = null;
            EventHandler<MessageEventArgs> sentHandler = (sender, e) => sent = e;
            TCPIP.Instance.ServerMessageSent += sentHandler;
            // The handlers are attached to the shared singleton, so the finally block must detach
            // them; otherwise they would go on firing in later tests.
            try
            {
                // Both clients identify themselves first, the tray with Register and the main
                // window with MainUI, before the pause is sent that is expected to arrive at the
                // tray.
                tray.SendMessage(new TCPCommand(Commands.Register, "TRAY"));
                mainUI.SendMessage(new TCPCommand(Commands.MainUI, "MAINUI"));
                mainUI.SendMessage(new PauseCommand(PauseType.BackupPause, "user@example.com", "1"));

                PauseCommand pause = Next<PauseCommand>(atTray);
                Assert.Equal(PauseType.BackupPause, pause.Pausetype);
                Assert.Equal("user@example.com", pause.UserName);
                Assert.Equal("1", pause.Contents);
                Assert.IsType<PauseCommand>(Next<PauseCommand>(atServer));

                // Contents holds a prefix, a "::" separator and an item element. The test only
                // checks that it arrives equal, not how it is parsed.
                ProgressResponse progress = new ProgressResponse("MAINUI", "1::<item fname=\"a.txt\" totpers=\"40\"/>", OpType.Backup, "user@example.com", "");
                TCPIP.Instance.SendMessage(progress);

                ProgressResponse arrived = Next<ProgressResponse>(atTray);
                Assert.Equal(MessageType.ProgressResponse, arrived.Type);
                Assert.Equal(progress.Contents, arrived.Contents);
                Assert.Equal(OpType.Backup, arrived.OpType);
                Assert.Equal("user@example.com", arrived.UserName);
                Assert.Same(progress, sent.Message);
            }
            finally
            {
                TCPIP.Instance.MessageReceived -= serverHandler;
                TCPIP.Instance.ServerMessageSent -= sentHandler;
                mainUI.StopListening();
                tray.StopListening();
            }
        }

        [Fact]
        public void AfterStopListeningTheNextMessageConnectsAgain()
        {
            TCPClient client = new TCPClient();
            int connections = 0;
            bool serverStopped = false;
            client.clientConnected += (sender, e) => Interlocked.Increment(ref connections);
            client.ServerStopped += (sender, e) => serverStopped = true;
            BlockingCollection<TCPMessage> received = Collect(client);

            // ECHOFROMCLIENT comes back with the same text, as the first assertion shows; the
            // second answer is expected under OperationCompleted.
            client.SendMessage(new TCPCommand(Commands.ECHOFROMCLIENT, "first"));
            Assert.Equal("first", Next<TCPCommand>(received).Contents);
            // StopListening drops the connection without raising ServerStopped. The next
            // SendMessage has to reconnect on its own, which the connections count of 2 confirms.
            client.StopListening();
            client.SendMessage(new TCPCommand(Commands.ECHOFROMCLIENT, "second"));

            TCPCommand answer = Next<TCPCommand>(received);
            Assert.Equal(Commands.OperationCompleted, answer.Command);
            Assert.Equal("second", answer.Contents);
            Assert.Equal(2, connections);
            Assert.False(serverStopped);
            client.StopListening();
        }

        [Fact]
        public void CloseTrayEndsTheTrayConnectionSoItsNextPingRegistersAgain()
        {
            TCPClient mainUI = new TCPClient();
            TCPClient tray = new TCPClient();
            int connections = 0;
            ManualResetEvent closed = new ManualResetEvent(false);
            // Every connection registers the tray again. After CloseTray ends the connection, the
            // reconnect made by a later ping counts as the second connection.
            tray.clientConnected += (sender, e) =>
            {
                Interlocked.Increment(ref connections);
                tray.SendMessage(new TCPCommand(Commands.Register, "TRAY"));
            };
            tray.CloseApp += (sender, e) => closed.Set();
            BlockingCollection<TCPMessage> received = Collect(tray);
            tray.SendMessage(new TCPCommand(Commands.Ping, "10:15:00"));
            // Waits for the ping answer so the tray is known to be registered before the main
            // window asks for it to close.
            Next<TCPCommand>(received);

            mainUI.SendMessage(new TCPCommand(Commands.MainUI, "MAINUI"));
            mainUI.SendMessage(new TCPCommand(Commands.CloseTray, "CloseTray"));
            Assert.True(closed.WaitOne(Wait));
            DateTime end = DateTime.Now + Wait;
            // Pings are resent every 100 ms until the tray has connected a second time or Wait
            // runs out, because the test cannot know when the closed connection is noticed.
            while (connections < 2 && DateTime.Now < end)
            {
                tray.SendMessage(new TCPCommand(Commands.Ping, "10:15:30"));
                Thread.Sleep(100);
            }

            Assert.Equal(2, connections);
            mainUI.StopListening();
            tray.StopListening();
        }

        private static BlockingCollection<TCPMessage> Collect(TCPClient client)
        {
            BlockingCollection<TCPMessage> received = new BlockingCollection<TCPMessage>();
            // The handler runs on whatever thread the client raises it from; the
            // BlockingCollection lets the test thread wait on those messages.
            client.MessageReceived += (sender, message) => received.Add(message);
            return received;
        }

        /// <summary>The next message of a type; other messages on the way are skipped.</summary>
        private static T Next<T>(BlockingCollection<TCPMessage> received) where T : TCPMessage
        {
            DateTime end = DateTime.Now + Wait;
            TCPMessage message;
            // The remaining time is recomputed on each pass and clamped at zero, because TryTake
            // throws on a negative TimeSpan other than -1 ms. For example, with 3 s left after
            // skipping some messages, the next wait is at most 3 s, not another 10.
            while (received.TryTake(out message, end - DateTime.Now > TimeSpan.Zero ? end - DateTime.Now : TimeSpan.Zero))
            {
                if (message is T)
                {
                    return (T)message;
                }
            }
            // Reached when the deadline passes with no message of type T. Messages skipped along
            // the way have been taken from the queue and are lost.
            throw new TimeoutException("No " + typeof(T).Name + " arrived");
        }
    }
}
