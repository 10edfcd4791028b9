using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using IDComponent.Utility;
using Newtonsoft.Json.Linq;
using RemoteManagement.Channels;
using RemoteManagement.RemoteManageUtil;
using Xunit;

namespace Tests.RemoteManagement
{
    /// <summary>
    /// A profile's channels to the web console, against an HTTP listener on 127.0.0.1 that answers
    /// as the notify server would: the machine registers, a browser watching this machine and
    /// profile shows up, and the request the browser sends reaches the subscriber.
    /// </summary>
    public class ConnectedChannelsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly HttpListener listener = new HttpListener();
        private readonly ChannelParams channel = new ChannelParams();
        private readonly BlockingCollection<string> registrations = new BlockingCollection<string>();
        private int requestsSent;

        static ConnectedChannelsTests()
        {
            // The library runs inside the service, whose exe is the entry assembly
            // (WebManageConstants reads its folder); the test host has none. Running an exe in
            // this domain makes it the entry assembly: the helper returns at once without arguments.
            if (Assembly.GetEntryAssembly() == null)
            {
                AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RemoteManageReadWrite.exe"));
            }
        }

        public ConnectedChannelsTests()
        {
            Directory.CreateDirectory(folder);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();

            ServerTime token = new ServerTime(folder, folder, "john@example.com");
            // The clock that StartServerTime would set from the token server.
            typeof(ServerTime).GetField("serverdatetime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(token, DateTime.UtcNow);
            channel.AppPath = folder;
            channel.ExePath = folder;
            channel.Username = "john@example.com";
            channel.UsernameforChannel = "john";
            channel.ProfileName = "Work";
            channel.MachineName = "PC1";
            channel.SytemUUID = "_M1";
            channel.ServerIP = "http://127.0.0.1";
            channel.PortNo = port.ToString();
            channel.TokenServerTime = token;
        }

        public void Dispose()
        {
            listener.Close();
            // StopAllChannels only tells the channels' threads to stop: each ends the pass it is in,
            // which may still write into the folder.
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    Directory.Delete(folder, true);
                    return;
                }
                catch (IOException) when (attempt < 50)
                {
                    Thread.Sleep(200);
                }
            }
        }

        [Fact]
        public void RegistersTheMachineAndHandsOnTheRequestOfABrowserWatchingIt()
        {
            BlockingCollection<WebManageDataDetails> requests = new BlockingCollection<WebManageDataDetails>();
            ConnectedChannels channels = new ConnectedChannels(channel);
            channels.DataReceived += details => requests.Add(details);
            try
            {
                string computer;
                Assert.True(registrations.TryTake(out computer, TimeSpan.FromSeconds(20)));
                Assert.Contains("macname=\"PC1\" profname=\"Work\"", computer);

                WebManageDataDetails request;
                Assert.True(requests.TryTake(out request, TimeSpan.FromSeconds(30)));
                Assert.Equal(ChannelType.scheduler, request.DataType);
                Assert.Equal("<item bksetname=\"Default BackupSet_Work\" dfreq=\"Daily\"/>", request.Data);
                Assert.Equal("john@example.com", request.Username);
                Assert.Equal("Work", request.ProfileName);
                Assert.True(channels.IsBrowserConnected());
            }
            finally
            {
                channels.StopAllChannels(true);
            }
        }

        /// <summary>
        /// The notify server: keeps the pushed computers, lists one live browser on the user's
        /// browser channel and holds one request on that browser's request channel.
        /// </summary>
        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Dictionary<string, string> query = new Dictionary<string, string>();
                foreach (string pair in context.Request.Url.Query.TrimStart('?').Split('&'))
                {
                    int equals = pair.IndexOf('=');
                    if (equals > 0)
                    {
                        query[pair.Substring(0, equals)] = pair.Substring(equals + 1);
                    }
                }
                string cname = Util.DecryptContent(Value(query, WebManageConstants.CNAME));
                string command = Value(query, WebManageConstants.API_ID);
                JObject answer = new JObject();
                answer[WebManageConstants.TYPE] = WebManageConstants.NOOP;
                if (Array.IndexOf(WebManageConstants.PUSH, command) >= 0 && cname == "john_computers")
                {
                    registrations.Add(Util.DecryptContent(Value(query, WebManageConstants.CONTENT)));
                    answer[WebManageConstants.TYPE] = WebManageConstants.OK;
                }
                else if (Array.IndexOf(WebManageConstants.SUB, command) >= 0 && cname == "john_browsers")
                {
                    string browser = string.Format("<item browserid=\"b1\" time=\"{0}\" stage=\"{1}\"/>", channel.TokenServerTime.GetServerTime(), "_M1Work");
                    answer[WebManageConstants.TYPE] = "1";
                    answer[WebManageConstants.CONTENT] = Util.EncryptContent(browser) + "###";
                }
                else if (Array.IndexOf(WebManageConstants.SUB, command) >= 0 && cname == "john_M1Workb1_request" && Interlocked.Increment(ref requestsSent) == 1)
                {
                    answer[WebManageConstants.TYPE] = "1";
                    answer[WebManageConstants.CONTENT] = Util.EncryptContent("<item channel=\"scheduler\" bksetname=\"Default BackupSet_Work\" dfreq=\"Daily\"/>");
                }
                byte[] body = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static string Value(Dictionary<string, string> query, string key)
        {
            string value;
            return query.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
