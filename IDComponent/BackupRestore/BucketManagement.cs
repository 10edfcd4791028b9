/*
 * Sends bucket requests for an account to its quota server and keeps the bucket that a create or
 * adopt returns. Each public request builds URL-encoded arguments, each starting with '&', and
 * hands them to Request. Request reads and decrypts the account's stored password, finds the
 * server and port in the common server INI, posts uid, pwd and the arguments, and passes the reply
 * to ParseReply. ParseReply fills the BucketInfo and maps a failure reason through GetError.
 * KeepDevice runs only after a create or adopt succeeds, writing the device id and server root to
 * the account INI and the registry.
 */
namespace IDComponent.BackupRestore
{
    using System;
    using System.Net;
    using IDComponent.Connect;
    using IDComponent.Utility;

    /// <summary>
    /// Creates, adopts and renames the buckets (backup locations of devices) of an account on
    /// the account's server, through its REST calls under /evs/. A reply is one element whose
    /// message attribute is SUCCESS or FAILURE, with desc giving the reason of a failure and
    /// device_id, server_root, nick_name, os, uid, location, ip and create_time the bucket.
    /// </summary>
    public class BucketManagement
    {
        /// <summary>
        /// The app data folder; IBCOMMON is appended to it directly to form the common and account
        /// folders.
        /// </summary>
        private readonly string m_AppPath;
        /// <summary>
        /// The program folder; it is passed on to Util and HttpConnect.
        /// </summary>
        private readonly string m_ExePath;
        private readonly Util m_Util;

        public BucketManagement(string sProfileName)
        {
            m_AppPath = Util.GetAppDataPath();
            m_ExePath = AppDomain.CurrentDomain.BaseDirectory;
            m_Util = new Util(m_AppPath, m_ExePath);
        }

        /// <summary>Creates a new bucket named <paramref name="sNickName"/> for this computer.</summary>
        public bool CreateNewBucket_API(string sUsername, string sNickName, string sOS, string sProfile, ref BucketInfo bucketInfo, ref BucketCreationError error)
        {
            string args = "&nick_name=" + WebUtility.UrlEncode(sNickName) + "&os=" + WebUtility.UrlEncode(sOS) + "&uniqueID=" + WebUtility.UrlEncode(Environment.MachineName);
            // The && means KeepDevice runs only when Request succeeded, so a failed create leaves
            // the stored device untouched. ParseReply has filled bucketInfo before KeepDevice
            // reads it.
            return Request(sUsername, "/evs/createBucket?", args, ref bucketInfo, ref error) && KeepDevice(sUsername, bucketInfo);
        }

        /// <summary>Takes over the bucket of another device for this computer.</summary>
        public bool AdoptPC(string sUsername, string sDeviceId, string sServerRoot, string sNickName, string sOS, string sProfile, out BucketInfo bucketInfo, out BucketCreationError error)
        {
            bucketInfo = new BucketInfo();
            // An out parameter must be assigned; Request overwrites Default on every path, since
            // each of its exits sets error.
            error = BucketCreationError.Default;
            string args = "&device_id=" + WebUtility.UrlEncode(sDeviceId) + "&server_root=" + WebUtility.UrlEncode(sServerRoot) + "&nick_name=" + WebUtility.UrlEncode(sNickName) + "&os=" + WebUtility.UrlEncode(sOS) + "&uniqueID=" + WebUtility.UrlEncode(Environment.MachineName);
            return Request(sUsername, "/evs/adoptBucket?", args, ref bucketInfo, ref error) && KeepDevice(sUsername, bucketInfo);
        }

        /// <summary>Renames this computer's bucket.</summary>
        public bool UpdateMPCName(string sUsername, string sNickName, out BucketCreationError error)
        {
            error = BucketCreationError.Default;
            BucketInfo bucketInfo = new BucketInfo();
            // The device to rename is the one GetDeviceInfo gives for this account.
            string deviceId = m_Util.GetDeviceInfo(sUsername).DeviceID;
            string args = "&device_id=" + WebUtility.UrlEncode(deviceId) + "&nick_name=" + WebUtility.UrlEncode(sNickName);
            // No KeepDevice follows, so the stored device id and server root are left as they
            // were.
            return Request(sUsername, "/evs/updateNickname?", args, ref bucketInfo, ref error);
        }

        /// <summary>
        /// Keeps the bucket this computer now backs up to where the device list and the engine calls read it:
        /// the account INI (DeviceId in the listed form "5c0b&lt;id&gt;4b5z", ServerRoot) and the registry.
        /// </summary>
        private bool KeepDevice(string sUsername, BucketInfo bucketInfo)
        {
            // The server's bare id is wrapped, e.g. "abc123" becomes "5c0babc1234b5z".
            string deviceId = "5c0b" + bucketInfo.DeviceId + "4b5z";
            // This is the account folder, <app data>IBCOMMON\<user>\, the same folder Request
            // reads the password file from.
            string folder = m_AppPath + Util.IBCOMMON + "\\" + sUsername.Trim() + "\\";
            m_Util.WriteUserProfile(folder, Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "DeviceId", deviceId);
            m_Util.WriteUserProfile(folder, Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "ServerRoot", bucketInfo.ServerRoot);
            m_Util.WriteDeviceIdToRegistry(deviceId, bucketInfo.ServerRoot, sUsername.Trim(), false);
            // The result is always true, so a create or adopt succeeds or fails on the request
            // alone. An exception from these writes is not caught here and reaches the caller.
            return true;
        }

        private bool Request(string sUsername, string sApi, string sArgs, ref BucketInfo bucketInfo, ref BucketCreationError error)
        {
            try
            {
                string password = string.Empty;
                // The password is kept encrypted in <user>.txt in the account folder and is
                // decrypted before it is posted.
                m_Util.Read_File(m_AppPath + Util.IBCOMMON + "\\" + sUsername.Trim() + "\\", sUsername.Trim() + ".txt", ref password);
                password = Util.DecryptPwd(password);

                string server = string.Empty;
                string port = string.Empty;
                // The server and port come from the server INI in the common folder, not the
                // account folder.
                m_Util.ReadServerProfile(m_AppPath + Util.IBCOMMON + "\\", Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "QUOTASERVER", sUsername, password, ref server);
                m_Util.ReadServerProfile(m_AppPath + Util.IBCOMMON + "\\", Util.IBWINSERVERINI, Util.ELMERAIDRIVE, "WEBPORT", sUsername, password, ref port);
                // For example, server "host" with port "8443" becomes "host:8443"; an empty port
                // leaves the server as read.
                if (!string.IsNullOrEmpty(port))
                {
                    server = server + ":" + port;
                }

                string reply;
                HttpConnect connect = new HttpConnect(m_AppPath, m_ExePath);
                // uid and pwd come first; the call's own arguments follow, since each of them
                // starts with '&'. Every value is URL-encoded to match the form content type.
                string post = "uid=" + WebUtility.UrlEncode(sUsername) + "&pwd=" + WebUtility.UrlEncode(password) + sArgs;
                connect.ExecutePost(server, sApi, post, m_Util.GetProxyStatus(), "POST", out reply, "application/x-www-form-urlencoded");
                // A null or empty reply is taken as a network failure and is not parsed.
                if (string.IsNullOrEmpty(reply))
                {
                    error = BucketCreationError.NetworkFailed;
                    return false;
                }
                return ParseReply(reply, ref bucketInfo, ref error);
            }
            catch (Exception ex)
            {
                // The trace names the API path, e.g. "/evs/createBucket?", so the failing call can
                // be told apart.
                m_Util.Write_Trace("BucketManagement " + sApi + ": " + ex.Message);
                error = BucketCreationError.InternalError;
                return false;
            }
        }

        /// <summary>Reads a bucket reply into the bucket and the outcome.</summary>
        public static bool ParseReply(string sReply, ref BucketInfo bucketInfo, ref BucketCreationError error)
        {
            // A null bucket is replaced so that the fields below can be set.
            if (bucketInfo == null)
            {
                bucketInfo = new BucketInfo();
            }
            string message = Util.GetAttributeValue("message=\"", sReply);
            // Any message other than SUCCESS, in any letter case, counts as a failure, and the
            // desc attribute picks the error.
            if (!string.Equals(message, "SUCCESS", StringComparison.OrdinalIgnoreCase))
            {
                error = GetError(Util.GetAttributeValue("desc=\"", sReply));
                return false;
            }
            // Each field is read by its attribute name followed by its opening quote.
            bucketInfo.DeviceId = Util.GetAttributeValue("device_id=\"", sReply);
            bucketInfo.ServerRoot = Util.GetAttributeValue("server_root=\"", sReply);
            bucketInfo.NickName = Util.GetAttributeValue("nick_name=\"", sReply);
            bucketInfo.OS = Util.GetAttributeValue("os=\"", sReply);
            bucketInfo.UID = Util.GetAttributeValue("uid=\"", sReply);
            bucketInfo.Location = Util.GetAttributeValue("location=\"", sReply);
            bucketInfo.IPAddress = Util.GetAttributeValue("ip=\"", sReply);
            bucketInfo.CreationTime = Util.GetAttributeValue("create_time=\"", sReply);
            error = BucketCreationError.Success;
            return true;
        }

        private static BucketCreationError GetError(string sDesc)
        {
            // Lower-casing makes every match below case-insensitive. A null reason becomes empty
            // and falls through to UnableToCreateBucket.
            string desc = (sDesc ?? string.Empty).ToLowerInvariant();
            // The first match wins, so the order matters. "private encryption key should have
            // minimum 4 characters" passes this check and maps to PrivateKeyVerificationFailed
            // below.
            if (desc.Contains("encryption verification failed"))
            {
                return BucketCreationError.EncryptionKeyVerificationFailed;
            }
            if (desc.Contains("private") && desc.Contains("key"))
            {
                return BucketCreationError.PrivateKeyVerificationFailed;
            }
            if (desc.Contains("already") && desc.Contains("adopted"))
            {
                return BucketCreationError.DeviceAlreadyAdopted;
            }
            // Any reason containing "exist" stops here, even one that also contains "device" and
            // "not found".
            if (desc.Contains("exist"))
            {
                return BucketCreationError.BucketNameAlreadyExists;
            }
            if (desc.Contains("device") && desc.Contains("not found"))
            {
                return BucketCreationError.DeviceIdNotFound;
            }
            // A reason such as "invalid username or password" maps here.
            if (desc.Contains("authentication") || desc.Contains("invalid username or password"))
            {
                return BucketCreationError.AuthenticationNotSuccess;
            }
            if (desc.Contains("not authorized") || desc.Contains("unauthorized"))
            {
                return BucketCreationError.NotAuthorized;
            }
            return BucketCreationError.UnableToCreateBucket;
        }
    }
}
