/*
 * Tests HttpConnect.ExecutePost against an HttpListener that the constructor starts on a free
 * loopback port and serves from a background thread. The thread records the path and body of each
 * request and replies with whatever answer holds. A test therefore sets answer before its call and
 * reads requestPath and requestBody afterwards. Dispose closes the listener, which ends the
 * thread, and deletes the temp folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IDComponent.Connect;
using Xunit;

namespace Tests.IDComponent
{
    /// <summary>
    /// A call to the cloud servers, made against an HTTP listener on 127.0.0.1 that answers as
    /// the server would.
    /// </summary>
    public class HttpConnectTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly HttpListener listener = new HttpListener();
        private readonly string server;
        private string requestPath;
        private string requestBody;
        private string answer;

        public HttpConnectTests()
        {
            Directory.CreateDirectory(folder);
            // Binding to port 0 makes the OS pick a free port, which is read back and released so
            // the HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(server + "/");
            listener.Start();
            // The thread is marked background so a thread blocked in GetContext does not keep the
            // test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ExecutePostSendsTheFormAndReturnsTheAnswer()
        {
            answer = "<item message=\"SUCCESS\" totalquota=\"100\"/>";
            string response;

            // The path is passed with a trailing ?, but the assertions below show the server
            // receiving /evs/getAccountQuota and the form only as the body.
            bool result = new HttpConnect(folder, folder).ExecutePost(server, "/evs/getAccountQuota?", "uid=user%40example.com&pwd=secret", false, "POST", out response, "application/x-www-form-urlencoded");

            Assert.True(result);
            Assert.Equal(answer, response);
            Assert.Equal("/evs/getAccountQuota", requestPath);
            Assert.Equal("uid=user%40example.com&pwd=secret", requestBody);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // GetContext throws once Dispose closes the listener, and the catch turns that
                    // into the loop's exit.
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                using (StreamReader reader = new StreamReader(context.Request.InputStream))
                {
                    requestBody = reader.ReadToEnd();
                }
                // AbsolutePath leaves out any query string, so an empty trailing ? cannot appear
                // in the recorded path.
                requestPath = context.Request.Url.AbsolutePath;
                byte[] body = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
