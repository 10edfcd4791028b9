using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Web.Script.Serialization;

namespace RemoteManagement 
{
    /// <summary>
    /// Connect class implements the HttpProtocol to send and get the response to and from the cloud server <br />
    /// </summary>
    class Connect
    {
        private bool ValidateServerCertificate(object sender, X509Certificate certification, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Sets the params required to make a Http Connection.
        /// </summary>
        /// <param name="connectParams">Connectionparams structure</param>
        /// <returns>The appropriate WebRequest after setting all the params</returns>
        public WebRequest GetRequestStream(ConnectionParams connectParams)
        {
            WebProxy IEProxy = new WebProxy();
            WebRequest request = null;

            try
            {
               string link = connectParams.http + connectParams.IP + ":" + connectParams.port + "/" + connectParams.operation  +(connectParams.GETMethod ? "?" + connectParams.data : string.Empty);

                if (connectParams.http == "https://")
                {
                    ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                }

                request = WebRequest.Create(link);

                if (connectParams.GETMethod)
                {
                    request.Method = "GET";
                }
                else
                {
                    request.Method = "POST";
                }

                if (!connectParams.GETMethod)
                {
                    byte[] contentBuffer = Encoding.UTF8.GetBytes(connectParams.data);
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ContentLength = contentBuffer.Length;
                    Stream writeStream = request.GetRequestStream();
                    writeStream.Write(contentBuffer, 0, contentBuffer.Length);
                    writeStream.Close();
                }

            }
            catch (Exception e)
            {

            }

            return request;
        }


        /// <summary>
        /// This function Reads the response from the sent request using StreamReader’s ReadToEnd function to read the data from the Response.
        /// </summary>
        /// <param name="request">Http request to be sent to the server</param>
        /// <returns>string</returns>
        public string GetResponse(WebRequest request)
        {
            string Msg = String.Empty;
            WebResponse ReqResponse = null;
            Stream ReceiveStream = null;
            StreamReader SREnd = null;
            
            try
            {
                ReqResponse = request.GetResponse();

                ReceiveStream = ReqResponse.GetResponseStream();
                //Pipes the stream to a higher level stream reader with the required encoding format.
                SREnd = new StreamReader(ReceiveStream);
                Msg = SREnd.ReadToEnd();



            }
            catch (Exception e)
            {

            }
            finally
            {

                if (SREnd != null)
                    SREnd.Close();
                if (ReceiveStream != null)
                    ReceiveStream.Close();
                if (ReqResponse != null)
                    ReqResponse.Close();
            }
            return Msg;
        }

        /// <summary>
        /// Push request for the server
        /// </summary>
        /// <param name="channelName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Push(string channelName, string data)
        { 
            try
            {
                ConnectionParams connectParams = new ConnectionParams();
                
                connectParams.IP = "203.0.113.192";
                connectParams.port = "443";
                connectParams.data = "cname=" + channelName + "&content=" + data;
                connectParams.GETMethod = true;
                connectParams.http = "http://";
                connectParams.operation = "push";
            }
            catch (Exception e)
            {
            }
            return true;
        }
    }
}
