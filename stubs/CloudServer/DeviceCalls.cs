// Stands in for the cloud's bucket and browse servers: buckets (devices) of dedup accounts kept in
// devices/<account>.txt, and the listings of what the engine stand-in stored under store/<account>/<device>/
// (files/, versions/, trash/, trash-versions/), one self-closing element a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;

namespace CloudServer
{
    public class DeviceCalls
    {
        private readonly CloudData data;

        public DeviceCalls(CloudData data)
        {
            this.data = data;
        }

        /// <summary>A new desktop bucket for a computer, under a name no other bucket of the account has.</summary>
        public Answer CreateBucket(Call call)
        {
            Account account;
            Answer refused = Refuse(call, out account);
            if (refused != null)
            {
                return refused;
            }
            List<Device> devices = data.Devices(account.Name);
            if (devices.Any(d => string.Equals(d.NickName, call["nick_name"], StringComparison.OrdinalIgnoreCase)))
            {
                return Failure("bucket name already exists");
            }
            long next = data.Accounts().SelectMany(a => data.Devices(a.Name)).Select(d => { long id; return long.TryParse(d.Id, out id) ? id : 0; }).DefaultIfEmpty(0).Max() + 1;
            Device device = new Device
            {
                Id = next.ToString(),
                ServerRoot = "SR" + next,
                Location = string.Empty,
                CreateTime = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString(),
                BucketType = "D"
            };
            devices.Add(device);
            return Save(call, account, devices, device);
        }

        /// <summary>Another computer takes over an existing bucket: its name, system and machine become the caller's.</summary>
        public Answer AdoptBucket(Call call)
        {
            Account account;
            Answer refused = Refuse(call, out account);
            if (refused != null)
            {
                return refused;
            }
            List<Device> devices = data.Devices(account.Name);
            Device device = devices.FirstOrDefault(d => d.IsNamedBy(call["device_id"]) && (call["server_root"].Length == 0 || d.IsNamedBy(call["server_root"])));
            if (device == null)
            {
                return Failure("device not found");
            }
            return Save(call, account, devices, device);
        }

        /// <summary>Renames a bucket.</summary>
        public Answer UpdateNickname(Call call)
        {
            Account account;
            Answer refused = Refuse(call, out account);
            if (refused != null)
            {
                return refused;
            }
            List<Device> devices = data.Devices(account.Name);
            Device device = devices.FirstOrDefault(d => d.IsNamedBy(call["device_id"]));
            if (device == null)
            {
                return Failure("device not found");
            }
            if (devices.Any(d => d != device && string.Equals(d.NickName, call["nick_name"], StringComparison.OrdinalIgnoreCase)))
            {
                return Failure("bucket name already exists");
            }
            device.NickName = call["nick_name"];
            data.SaveDevices(account.Name, devices);
            return Success(device);
        }

        /// <summary>
        /// The children of a folder (p: "//" for the root, "/Docs/" below it) of the current files, or of the trash
        /// with trash=yes.
        /// </summary>
        public Answer BrowseFolder(Call call)
        {
            string store;
            Answer refused = Store(call, out store);
            if (refused != null)
            {
                return refused;
            }
            bool trash = call["trash"] == "yes";
            string folder = Path.Combine(store, trash ? "trash" : "files", ServerPath(call["p"]));
            string versions = Path.Combine(store, trash ? "trash-versions" : "versions", ServerPath(call["p"]));
            List<string> lines = new List<string>();
            if (Directory.Exists(folder))
            {
                foreach (DirectoryInfo sub in new DirectoryInfo(folder).GetDirectories().OrderBy(d => d.Name, StringComparer.Ordinal))
                {
                    lines.Add(Item(sub.Name, 0, 0, sub.LastWriteTimeUtc, false));
                }
                foreach (FileInfo file in new DirectoryInfo(folder).GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal))
                {
                    lines.Add(Item(file.Name, file.Length, OlderVersions(Path.Combine(versions, file.Name)).Count + 1, file.LastWriteTimeUtc, true));
                }
            }
            return Answer.Of(string.Concat(lines.Select(line => line + "\n")));
        }

        /// <summary>
        /// The folder as it stood at end_date: each file in the version last modified between start_date and
        /// end_date (sent as unix seconds followed by "000123"), and the folders holding such files.
        /// </summary>
        public Answer Snapshot(Call call)
        {
            string store;
            Answer refused = Store(call, out store);
            if (refused != null)
            {
                return refused;
            }
            DateTime start = FromDate(call["start_date"], DateTime.MinValue);
            DateTime end = FromDate(call["end_date"], DateTime.MaxValue);
            string path = ServerPath(call["p"]);
            string folder = Path.Combine(store, "files", path);
            List<string> lines = new List<string>();
            if (Directory.Exists(folder))
            {
                foreach (DirectoryInfo sub in new DirectoryInfo(folder).GetDirectories().OrderBy(d => d.Name, StringComparer.Ordinal))
                {
                    if (HasVersionIn(store, Path.Combine(path, sub.Name), start, end))
                    {
                        lines.Add(Item(sub.Name, 0, 0, sub.LastWriteTimeUtc, false));
                    }
                }
                foreach (FileInfo file in new DirectoryInfo(folder).GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal))
                {
                    List<FileInfo> all = OlderVersions(Path.Combine(store, "versions", path, file.Name));
                    all.Add(file);
                    int version = all.FindLastIndex(f => f.LastWriteTimeUtc >= start && f.LastWriteTimeUtc <= end);
                    if (version >= 0)
                    {
                        lines.Add(Item(file.Name, all[version].Length, version + 1, all[version].LastWriteTimeUtc, true));
                    }
                }
            }
            return Answer.Of(string.Concat(lines.Select(line => line + "\n")));
        }

        /// <summary>Null when the account and password match and the account may keep buckets; else the refusal.</summary>
        private Answer Refuse(Call call, out Account account)
        {
            account = data.SignIn(call["uid"], call["pwd"]);
            if (account == null)
            {
                return Failure("authentication failed: invalid username or password");
            }
            return account.Dedup == "1" ? null : Failure("not authorized: the account has no buckets");
        }

        private Answer Save(Call call, Account account, List<Device> devices, Device device)
        {
            device.NickName = call["nick_name"];
            device.OS = call["os"];
            device.Uid = call["uniqueID"];
            device.Ip = call.RemoteIp;
            data.SaveDevices(account.Name, devices);
            return Success(device);
        }

        private static Answer Success(Device d)
        {
            return Answer.Of("<root message=\"SUCCESS\" device_id=\"" + d.Id + "\" server_root=\"" + Escape(d.ServerRoot) + "\" nick_name=\"" + Escape(d.NickName) + "\" os=\"" + Escape(d.OS)
                + "\" uid=\"" + Escape(d.Uid) + "\" location=\"" + Escape(d.Location) + "\" ip=\"" + d.Ip + "\" create_time=\"" + d.CreateTime + "\"/>");
        }

        private static Answer Failure(string desc)
        {
            return Answer.Of("<root message=\"FAILURE\" desc=\"" + desc + "\"/>");
        }

        /// <summary>
        /// The store folder of the account and device named by a browse call, once the password and, for a
        /// private-key account, the key match; else the refusal (the client marks the folder as failed).
        /// </summary>
        private Answer Store(Call call, out string store)
        {
            store = null;
            Account account = data.SignIn(call["uid"], call["pwd"]);
            if (account == null)
            {
                return Answer.Error(401, "invalid username or password");
            }
            if (account.KeyType == "PRIVATE" && account.KeyStatus == "SET" && call["pvtkey"] != account.PrivateKey)
            {
                return Answer.Error(403, "encryption verification failed");
            }
            string device = "default";
            if (call["device_id"].Length > 0)
            {
                Device found = data.Devices(account.Name).FirstOrDefault(d => d.IsNamedBy(call["device_id"]));
                if (found == null)
                {
                    return Answer.Error(404, "device not found");
                }
                device = found.Id;
            }
            store = data.PathOf("store", account.Name, device);
            return null;
        }

        /// <summary>A server path ("//", "/Docs/Sub/") as a relative folder ("", "Docs/Sub").</summary>
        private static string ServerPath(string path)
        {
            string[] parts = (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Any(part => part == ".."))
            {
                throw new ArgumentException("bad path " + path);
            }
            return string.Join(Path.DirectorySeparatorChar.ToString(), parts);
        }

        /// <summary>The older versions of a file, oldest first (versions/&lt;path&gt;/1, 2, ...).</summary>
        private static List<FileInfo> OlderVersions(string folder)
        {
            int n;
            return Directory.Exists(folder)
                ? new DirectoryInfo(folder).GetFiles().Where(f => int.TryParse(f.Name, out n)).OrderBy(f => int.Parse(f.Name)).ToList()
                : new List<FileInfo>();
        }

        private static bool HasVersionIn(string store, string path, DateTime start, DateTime end)
        {
            DirectoryInfo folder = new DirectoryInfo(Path.Combine(store, "files", path));
            return folder.GetFiles().Any(file => OlderVersions(Path.Combine(store, "versions", path, file.Name)).Concat(new[] { file }).Any(f => f.LastWriteTimeUtc >= start && f.LastWriteTimeUtc <= end))
                || folder.GetDirectories().Any(sub => HasVersionIn(store, Path.Combine(path, sub.Name), start, end));
        }

        private static DateTime FromDate(string value, DateTime none)
        {
            if (value.EndsWith("000123") && value.Length > 6)
            {
                value = value.Substring(0, value.Length - 6);
            }
            long seconds;
            return long.TryParse(value, out seconds) ? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds) : none;
        }

        /// <summary>One entry: leaf name, size, version, last modified (Pacific time, as the client reads it), 1 for a file.</summary>
        private static string Item(string name, long size, int version, DateTime modified, bool file)
        {
            return "<item resname=\"" + Escape(name) + "\" size=\"" + size + "\" ver=\"" + version + "\" lmd=\"" + Pacific(modified).ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "\" restype=\"" + (file ? "1" : "0") + "\"/>";
        }

        private static DateTime Pacific(DateTime utc)
        {
            foreach (string zone in new[] { "America/Los_Angeles", "Pacific Standard Time" })
            {
                try
                {
                    return TimeZoneInfo.ConvertTimeFromUtc(utc, TimeZoneInfo.FindSystemTimeZoneById(zone));
                }
                catch (Exception)
                {
                }
            }
            return utc;
        }

        private static string Escape(string value)
        {
            return SecurityElement.Escape(value ?? string.Empty);
        }
    }
}
