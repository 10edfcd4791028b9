namespace IDComponent.WebDAV
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Xml;
    using IDComponent.Utility;

    /// <summary>One file or folder of a WebDAV listing.</summary>
    public class WebDavResource
    {
    }

    /// <summary>What a WebDAV request of an rsync account works on.</summary>
    public class RSyncParameters
    {
        public GlobalType.OperationTypes OpType;
        public string sUsername;
        public string sPassword;
        public bool proxy;
        public string sSourcePath;
        public string sDestination;
        public string sPORT;
        public bool bSnapEnable;
    }

    /// <summary>
    /// WebDAV requests to the account's server (the server profile's QUOTASERVER): the size of a
    /// folder (PROPFIND, the sum of getcontentlength, in bytes) and switching snapshots on or
    /// off (PROPPATCH of the snapshots property; "true" when the server took it).
    /// </summary>
    public class WebDavOperations
    {
        private readonly string m_AppPath;
        private readonly Util m_Util;

        public WebDavOperations(string sAppPath, string sExePath)
        {
            m_AppPath = sAppPath;
            m_Util = new Util(sAppPath, sExePath);
        }

        public void WebDav_GetData(ref RSyncParameters parameters, ref string sOutput)
        {
            try
            {
                string server = string.Empty;
                m_Util.ReadServerProfile(m_AppPath + Util.IBCOMMON + "\\", Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "QUOTASERVER", parameters.sUsername, parameters.sPassword, ref server);
                string url = "https://" + server + ":" + (string.IsNullOrEmpty(parameters.sPORT) ? "443" : parameters.sPORT) + "/" + (parameters.sSourcePath ?? string.Empty).Replace('\\', '/').TrimStart('/');
                if (parameters.OpType.snapshots)
                {
                    string body = "<?xml version=\"1.0\"?><D:propertyupdate xmlns:D=\"DAV:\"><D:set><D:prop><snapshots>" + (parameters.bSnapEnable ? "1" : "0") + "</snapshots></D:prop></D:set></D:propertyupdate>";
                    Send("PROPPATCH", url, "0", body, parameters);
                    sOutput = "true";
                }
                else
                {
                    string reply = Send("PROPFIND", url, "infinity", "<?xml version=\"1.0\"?><D:propfind xmlns:D=\"DAV:\"><D:prop><D:getcontentlength/></D:prop></D:propfind>", parameters);
                    XmlDocument document = new XmlDocument();
                    document.LoadXml(reply);
                    XmlNamespaceManager names = new XmlNamespaceManager(document.NameTable);
                    names.AddNamespace("D", "DAV:");
                    long total = 0;
                    foreach (XmlNode length in document.SelectNodes("//D:getcontentlength", names))
                    {
                        long size;
                        if (long.TryParse(length.InnerText, out size))
                        {
                            total += size;
                        }
                    }
                    sOutput = total.ToString();
                }
            }
            catch (Exception ex)
            {
                m_Util.Write_Trace("WebDav_GetData: " + ex.Message);
                sOutput = ex.Message;
            }
        }

        private static string Send(string sMethod, string sUrl, string sDepth, string sBody, RSyncParameters parameters)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sUrl);
            request.Method = sMethod;
            request.Headers.Add("Depth", sDepth);
            request.ContentType = "text/xml";
            request.Credentials = new NetworkCredential(parameters.sUsername, parameters.sPassword);
            if (!parameters.proxy)
            {
                request.Proxy = null;
            }
            byte[] body = Encoding.UTF8.GetBytes(sBody);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
