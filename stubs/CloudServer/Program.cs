// Stands in for the product's cloud servers (account, bucket, browse, 2FA, trusted-computer, notice, update,
// error-report and remote-management servers), which can't be had here. CloudServer.exe listens on
// 127.0.0.1 at the port of the resource data's ServerName (47300), and also on port 443, where the service's
// remote-management channels call (plain HTTP). Every answer is computed from the data folder (CloudData)
// and the request; an account is added by a line in accounts.txt. No paid plan or status is ever granted.
// Start it before the programs:  mono bin/CloudServer.exe
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using IDComponent.AppResource;

namespace CloudServer
{
    /// <summary>
    /// One request: its path (without a "/sc" prefix), the form fields of its query and body, and the
    /// address it came from.
    /// </summary>
    public class Call
    {
        public string Path;
        public string Body;
        public Dictionary<string, string> Form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string RemoteIp;
        public string Host;
        public int Port;

        /// <summary>A form field; "" when not sent.</summary>
        public string this[string name]
        {
            get
            {
                string value;
                return Form.TryGetValue(name, out value) ? value : string.Empty;
            }
        }

        /// <summary>
        /// Reads "a=1&amp;b=2" into the form. "content" keeps a '+' (the channel calls send Base64 unencoded);
        /// in the other fields '+' is a space.
        /// </summary>
        public void AddFields(string text)
        {
            foreach (string pair in (text ?? string.Empty).TrimStart('?').Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals <= 0)
                {
                    continue;
                }
                string name = HttpUtility.UrlDecode(pair.Substring(0, equals));
                string value = pair.Substring(equals + 1);
                Form[name] = name == "content" ? Uri.UnescapeDataString(value) : HttpUtility.UrlDecode(value);
            }
        }
    }

    /// <summary>
    /// An answer: status, text and its type.
    /// </summary>
    public class Answer
    {
        public int Status = 200;
        public string Text;
        public string Type = "text/plain";

        public static Answer Of(string text, string type = "text/plain")
        {
            return new Answer { Text = text, Type = type };
        }

        public static Answer Error(int status, string text)
        {
            return new Answer { Status = status, Text = text };
        }
    }

    public static class Program
    {
        private static readonly object Lock = new object();
        private static Dictionary<string, Func<Call, Answer>> routes;

        public static int Main(string[] args)
        {
            string folder = Environment.GetEnvironmentVariable("CLOUD_DATA");
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cloud");
            }
            CloudData data = new CloudData(Path.GetFullPath(folder));
            AccountCalls accounts = new AccountCalls(data);
            DeviceCalls devices = new DeviceCalls(data);
            ChannelCalls channels = new ChannelCalls(data);
            routes = new Dictionary<string, Func<Call, Answer>>(StringComparer.OrdinalIgnoreCase)
            {
                { "/cgi-bin/list_user_accounts.cgi", accounts.ListUserAccounts },
                { "/evs/validateAccount", accounts.ValidateAccount },
                { "/evs/configureAccount", accounts.ConfigureAccount },
                { "/evs/getToken", accounts.GetToken },
                { "/evs/getAccountQuota", accounts.GetAccountQuota },
                { "/newelmera/twofa/v1/sendOTP", accounts.SendOtp },
                { "/newelmera/twofa/v1/verifyOTP", accounts.VerifyOtp },
                { "/newvault/login/trusted/check/ip", accounts.CheckTrustedIp },
                { "/newvault/login/trusted/otp/send", accounts.SendTrustOtp },
                { "/newvault/login/trusted/otp/verify", accounts.VerifyTrustOtp },
                { "/cgi-bin/account_request.cgi", accounts.AccountRequest },
                { "/cgi-bin/rsync_account_request.cgi", accounts.AccountRequest },
                { "/cgi-bin/update_os_info", accounts.UpdateOsInfo },
                { "/cgi-bin/Notify_unicode", accounts.NotifyUnicode },
                { "/cgi-bin/get_desktop_notification.cgi", accounts.DesktopNotification },
                { "/qmanager/jsp/getAppVersionAndSetup.jsp", accounts.AppVersion },
                { "/evs/createBucket", devices.CreateBucket },
                { "/evs/adoptBucket", devices.AdoptBucket },
                { "/evs/updateNickname", devices.UpdateNickname },
                { "/evs/browseFolder", devices.BrowseFolder },
                { "/evs/snapshot", devices.Snapshot },
                { "/sub", channels.Sub },
                { "/push", channels.Push },
                { "/clear", channels.Clear },
                { "/websock", channels.Websock },
                { "/websockr", channels.Websockr },
                { "/cbpush", channels.CbPush },
                { "/jskjclya", channels.NewApi }
            };

            int port = new Uri(ResourceDictionary.Resources.GetResource("ServerName")).Port;
            HttpListener main = new HttpListener();
            main.Prefixes.Add("http://127.0.0.1:" + port + "/");
            main.Start();
            new Thread(() => Serve(main)) { IsBackground = true }.Start();
            Console.WriteLine("CloudServer: http://127.0.0.1:" + port + "/, data in " + data.Folder);
            try
            {
                HttpListener management = new HttpListener();
                management.Prefixes.Add("http://127.0.0.1:443/");
                management.Start();
                new Thread(() => Serve(management)) { IsBackground = true }.Start();
                Console.WriteLine("CloudServer: remote-management channels on http://127.0.0.1:443/");
            }
            catch (Exception ex)
            {
                Console.WriteLine("CloudServer: port 443 not open (" + ex.Message + "); remote management is not served.");
            }
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(state => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            Answer answer;
            try
            {
                Call call = new Call
                {
                    Path = context.Request.Url.AbsolutePath,
                    RemoteIp = context.Request.RemoteEndPoint.Address.ToString(),
                    Host = context.Request.Url.Host,
                    Port = context.Request.Url.Port
                };
                if (call.Path.StartsWith("/sc/", StringComparison.OrdinalIgnoreCase))
                {
                    call.Path = call.Path.Substring(3);
                }
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    call.Body = reader.ReadToEnd();
                }
                call.AddFields(context.Request.Url.Query);
                if (!call.Body.TrimStart().StartsWith("{"))
                {
                    call.AddFields(call.Body);
                }
                Func<Call, Answer> route;
                if (!routes.TryGetValue(call.Path.TrimEnd('/'), out route))
                {
                    answer = Answer.Error(404, "not found");
                }
                else
                {
                    lock (Lock)
                    {
                        answer = route(call);
                    }
                }
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.Port + " " + call.Path + " -> " + answer.Status);
            }
            catch (Exception ex)
            {
                answer = Answer.Error(500, "An unknown error occured: " + ex.Message);
                Console.WriteLine(context.Request.Url.AbsolutePath + ": " + ex);
            }
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(answer.Text ?? string.Empty);
                context.Response.StatusCode = answer.Status;
                context.Response.ContentType = answer.Type + "; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("CloudServer: answer not sent: " + ex.Message);
            }
        }
    }
}
