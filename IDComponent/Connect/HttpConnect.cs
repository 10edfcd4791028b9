using System;
using System.IO;
using System.Net;
using System.Text;
using IDComponent.Utility;

namespace IDComponent.Connect
{
    /// <summary>
    /// HTTP calls to the cloud servers. A server is written "host[:port]" (https is used) or with
    /// its scheme ("http://127.0.0.1:47300"); the path (with its "?") is appended to it. A POST
    /// sends the parameters as the body, a GET appends them to the address. With the proxy on,
    /// the request goes through the proxy of the machine INI (section Proxy: ProxyName, ProxyPort,
    /// ProxyUser; password in IBCOMMON\ibpwtemptxt), or the system's proxy when none is set.
    /// </summary>
    public class HttpConnect
    {
        /// <summary>Handler of one line of a streamed answer.</summary>
        public delegate void AuthListOutputHandler(string authlist);

        /// <summary>Raised for each line of the answer of <see cref="ExecuteRESTAPI"/>.</summary>
        public event AuthListOutputHandler AuthListOutputReceived;

        private readonly string m_AppPath;
        private readonly string m_ExePath;

        public HttpConnect(string appPath, string exePath)
        {
            m_AppPath = appPath ?? string.Empty;
            m_ExePath = exePath ?? string.Empty;
        }

        /// <summary>True while an <see cref="ExecuteRESTAPI"/> call of this program runs.</summary>
        public static bool InProgress { get; private set; }

        /// <summary>True when the call comes from a sign-in the program made by itself.</summary>
        public bool IsAutoLogin { get; set; }

        /// <summary>
        /// Sends a request and gives back the answer; false when the server could not be reached
        /// or answered with an error (the answer then holds the error body, if any).
        /// </summary>
        public bool ExecutePost(string server, string path, string parameters, bool useProxy, string method, out string response, string contentType)
        {
            return Send(BuildUrl(server, path, "https://"), parameters, useProxy, method, contentType, true, out response);
        }

        /// <summary>
        /// Sends a request to "scheme + host + path"; <paramref name="keepAlive"/> keeps the
        /// connection open for the next call.
        /// </summary>
        public bool HttpPost(string host, string path, string parameters, bool useProxy, string scheme, string method, ref string response, string contentType, bool keepAlive)
        {
            string answer;
            bool result = Send(BuildUrl(host, path, scheme), parameters, useProxy, method, contentType, keepAlive, out answer);
            response = answer;
            return result;
        }

        /// <summary>
        /// A call of the remote-management channels: "server:port" + path + query. A GET sends
        /// the query in the address, a POST as the body. 0 when the call completed, else the HTTP
        /// status, or -1 when the server could not be reached.
        /// </summary>
        public int HttpWebManagePost(string serverIPPort, string path, string query, bool useProxy, string method, out string output)
        {
            string url = BuildUrl(serverIPPort, path, "https://");
            string body = string.Empty;
            if (string.Equals(method, "POST", StringComparison.OrdinalIgnoreCase))
            {
                body = (query ?? string.Empty).TrimStart('?', '&');
            }
            else
            {
                url += query;
            }
            HttpStatusCode status;
            return Request(url, body, useProxy, method, "application/x-www-form-urlencoded", true, out output, out status) ? 0 : (status == 0 ? -1 : (int)status);
        }

        /// <summary>
        /// POSTs a command and raises <see cref="AuthListOutputReceived"/> for each line of the
        /// answer; false when the call failed.
        /// </summary>
        public bool ExecuteRESTAPI(string server, string command, string postData, bool useProxy, string profileName)
        {
            InProgress = true;
            try
            {
                string response;
                if (!Send(BuildUrl(server, command, "https://"), postData, useProxy, "POST", "application/x-www-form-urlencoded", true, out response))
                {
                    return false;
                }
                foreach (string line in response.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (line.Trim().Length > 0 && AuthListOutputReceived != null)
                    {
                        AuthListOutputReceived(line.Trim());
                    }
                }
                return true;
            }
            finally
            {
                InProgress = false;
            }
        }

        /// <summary>The address of a server and a path; a server without a scheme gets the given one.</summary>
        private static string BuildUrl(string server, string path, string scheme)
        {
            string address = (server ?? string.Empty).Trim();
            if (address.IndexOf("://", StringComparison.Ordinal) < 0)
            {
                address = (string.IsNullOrEmpty(scheme) ? "https://" : scheme) + address;
            }
            return address + (path ?? string.Empty);
        }

        private bool Send(string url, string parameters, bool useProxy, string method, string contentType, bool keepAlive, out string response)
        {
            if (!string.Equals(method, "POST", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(parameters))
            {
                url += (url.Contains("?") ? (url.EndsWith("?") || url.EndsWith("&") ? string.Empty : "&") : "?") + parameters;
                parameters = string.Empty;
            }
            HttpStatusCode status;
            return Request(url, parameters, useProxy, method, contentType, keepAlive, out response, out status);
        }

        private bool Request(string url, string body, bool useProxy, string method, string contentType, bool keepAlive, out string response, out HttpStatusCode status)
        {
            response = string.Empty;
            status = 0;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = string.IsNullOrEmpty(method) ? "POST" : method.ToUpperInvariant();
                request.Proxy = useProxy ? GetProxy() : null;
                request.KeepAlive = keepAlive;
                if (request.Method == "POST")
                {
                    byte[] data = Encoding.UTF8.GetBytes(body ?? string.Empty);
                    request.ContentType = string.IsNullOrEmpty(contentType) ? "application/x-www-form-urlencoded" : contentType;
                    request.ContentLength = data.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
                using (HttpWebResponse answer = (HttpWebResponse)request.GetResponse())
                {
                    status = answer.StatusCode;
                    response = ReadBody(answer);
                }
                return true;
            }
            catch (WebException ex)
            {
                HttpWebResponse answer = ex.Response as HttpWebResponse;
                if (answer != null)
                {
                    status = answer.StatusCode;
                    response = ReadBody(answer);
                    answer.Close();
                    return false;
                }
                WriteTrace("HTTP " + url + " failed: " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                WriteTrace("HTTP " + url + " failed: " + ex.Message);
                return false;
            }
        }

        private static string ReadBody(HttpWebResponse answer)
        {
            using (StreamReader reader = new StreamReader(answer.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>The proxy the user set in the product, else the system's.</summary>
        private IWebProxy GetProxy()
        {
            Util util = new Util(m_AppPath, m_ExePath);
            string folder = util.APPDATA_PATH + Util.IBCOMMON + "\\";
            string host = string.Empty, port = string.Empty, user = string.Empty, password = string.Empty;
            util.ReadUserProfile(folder, Util.IBWINIDRIVEINI, "Proxy", "ProxyName", ref host);
            if (string.IsNullOrEmpty(host))
            {
                return WebRequest.GetSystemWebProxy();
            }
            util.ReadUserProfile(folder, Util.IBWINIDRIVEINI, "Proxy", "ProxyPort", ref port);
            util.ReadUserProfile(folder, Util.IBWINIDRIVEINI, "Proxy", "ProxyUser", ref user);
            WebProxy proxy = new WebProxy(host.Trim() + (string.IsNullOrEmpty(port) ? string.Empty : ":" + port.Trim()));
            if (!string.IsNullOrEmpty(user))
            {
                util.Read_File(folder, "ibpwtemptxt", ref password);
                proxy.Credentials = new NetworkCredential(user.Trim(), Util.DecryptPwd(password));
            }
            return proxy;
        }

        private void WriteTrace(string message)
        {
            try
            {
                new Util(m_AppPath, m_ExePath).Write_Trace(message);
            }
            catch
            {
                // Tracing never stops a call.
            }
        }
    }
}
