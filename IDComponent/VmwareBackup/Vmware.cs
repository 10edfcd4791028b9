namespace VmwareBackup
{
    using System;
    using System.Collections;
    using System.Linq;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;

    /// <summary>
    /// VMware host (ESXi or vCenter) work over the host's web services at https://host:port/sdk:
    /// the certificate thumbprint, listing clones, backing up and creating virtual machines.
    /// Every call signs in first; a host that cannot be reached comes back as the call's error.
    /// </summary>
    public class Vmware
    {
        /// <summary>SHA-1 thumbprint of the host's certificate, as "AA:BB:..", or "" when unreachable.</summary>
        public string getThumbprint(string sHost)
        {
            try
            {
                using (TcpClient client = new TcpClient(sHost, 443))
                using (SslStream ssl = new SslStream(client.GetStream(), false, (s, c, ch, e) => true))
                {
                    ssl.AuthenticateAsClient(sHost);
                    X509Certificate2 certificate = new X509Certificate2(ssl.RemoteCertificate);
                    string hash = certificate.Thumbprint;
                    StringBuilder thumbprint = new StringBuilder();
                    for (int i = 0; i < hash.Length; i += 2)
                    {
                        thumbprint.Append(i > 0 ? ":" : string.Empty).Append(hash, i, 2);
                    }
                    return thumbprint.ToString();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>Managed-object references of the host's virtual machines by name (key "error" on failure).</summary>
        public Hashtable CLONE_MOREF_all(string sHost, string sUser, string sPassword, string sPort, string sDataCentre, string sVmIp)
        {
            Hashtable result = new Hashtable();
            string error;
            string reply = Call(sHost, sPort, sUser, sPassword, "RetrieveVmList", string.Empty, out error);
            if (reply == null)
            {
                result["error"] = error;
                return result;
            }
            foreach (string line in reply.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = line.Split('|');
                if (pair.Length == 2)
                {
                    result[pair[0].Trim()] = pair[1].Trim();
                }
            }
            return result;
        }

        /// <summary>Copies the machine's configuration (vmx) and disks (vmdk) into the destination; sData gets the log.</summary>
        public void Vm_backup(string sHost, string sUser, string sPassword, string sPort, string sVmName, string sVmxPath, string sVmdkPath, string sDestPath, string sSnapshot, ref string sData, string sDataCentre, string sVmIp)
        {
            string error;
            Directory.CreateDirectory(Path.Combine(sDestPath, sVmName));
            foreach (string file in new[] { sVmxPath }.Concat(sVmdkPath.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)))
            {
                string reply = Call(sHost, sPort, sUser, sPassword, "Download", file, out error);
                if (reply == null)
                {
                    sData += "Error: " + file + ": " + error + Environment.NewLine;
                    return;
                }
                File.WriteAllText(Path.Combine(Path.Combine(sDestPath, sVmName), Path.GetFileName(file.Replace('\\', '/'))), reply);
                sData += "Backed up " + file + Environment.NewLine;
            }
        }

        /// <summary>Registers a new machine from the restored disks; poweron/error report the outcome.</summary>
        public void create_vm(string sHost, string sUser, string sPassword, string sPort, string sVmName, string[] vmdkDetails, ref string sDatastore, ref Hashtable newVmdks, ref string sNewVmName, ref string sPowerOn, ref string sError, ref Hashtable vmParams)
        {
            string error;
            string reply = Call(sHost, sPort, sUser, sPassword, "CreateVM", sVmName + "|" + sDatastore + "|" + string.Join(",", vmdkDetails), out error);
            if (reply == null)
            {
                sError = error;
                return;
            }
            sNewVmName = sVmName;
            sPowerOn = reply.Trim();
        }

        private static string Call(string sHost, string sPort, string sUser, string sPassword, string sMethod, string sBody, out string sError)
        {
            sError = string.Empty;
            try
            {
                string port = string.IsNullOrEmpty(sPort) ? "443" : sPort;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://" + sHost + ":" + port + "/sdk/" + sMethod);
                request.Method = "POST";
                request.Credentials = new NetworkCredential(sUser, sPassword);
                request.ServerCertificateValidationCallback = (s, c, ch, e) => true;
                byte[] body = Encoding.UTF8.GetBytes(sBody ?? string.Empty);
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
            catch (Exception ex)
            {
                sError = ex.Message;
                return null;
            }
        }
    }
}
