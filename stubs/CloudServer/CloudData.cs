// Stands in for the cloud servers' account and device databases: the data folder of the cloud stand-in,
// laid out as ../shared/CLOUD_LAYOUT.md fixes it and shared with the engine stand-in (stubs/Engine).
// The folder is "Cloud" beside CloudServer.exe, or the one the environment variable CLOUD_DATA names.
// Text files are UTF-8 without BOM, one record a line, fields split by '|'; '#' lines and blank lines
// are skipped; a file is always rewritten whole (temp file, then replace).
//   accounts.txt          email|account|password|status|keytype|keystatus|pvtkey|2fa|quota|dedup
//   devices/<account>.txt device_id|server_root|nick_name|os|uid|location|ip|create_time|bucket_type
//   store/<account>/<device>/files|versions|trash|trash-versions/<server path>   (written by the engine)
//   otp/<account>.txt, trusted/<account>.txt, channels/, reports/, notice.xml, version.txt
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CloudServer
{
    /// <summary>
    /// One line of accounts.txt.
    /// </summary>
    public class Account
    {
        public string Email;
        public string Name;
        public string Password;
        public string Status;
        public string KeyType;
        public string KeyStatus;
        public string PrivateKey;
        public string TwoFactor;
        public long Quota;
        public string Dedup;

        public static Account Parse(string line)
        {
            string[] f = line.Split('|');
            if (f.Length < 10)
            {
                return null;
            }
            long quota;
            long.TryParse(f[8].Trim(), out quota);
            return new Account
            {
                Email = f[0].Trim(),
                Name = f[1].Trim().ToLowerInvariant(),
                Password = f[2],
                Status = f[3].Trim().ToUpperInvariant(),
                KeyType = f[4].Trim().ToUpperInvariant(),
                KeyStatus = f[5].Trim().ToUpperInvariant(),
                PrivateKey = f[6],
                TwoFactor = f[7].Trim(),
                Quota = quota,
                Dedup = f[9].Trim()
            };
        }

        public override string ToString()
        {
            return string.Join("|", Email, Name, Password, Status, KeyType, KeyStatus, PrivateKey, TwoFactor, Quota.ToString(), Dedup);
        }
    }

    /// <summary>
    /// One line of devices/&lt;account&gt;.txt: a bucket of a dedup account.
    /// </summary>
    public class Device
    {
        public string Id;
        public string ServerRoot;
        public string NickName;
        public string OS;
        public string Uid;
        public string Location;
        public string Ip;
        public string CreateTime;
        public string BucketType;

        public static Device Parse(string line)
        {
            string[] f = line.Split('|');
            if (f.Length < 9)
            {
                return null;
            }
            return new Device { Id = f[0], ServerRoot = f[1], NickName = f[2], OS = f[3], Uid = f[4], Location = f[5], Ip = f[6], CreateTime = f[7], BucketType = f[8] };
        }

        public override string ToString()
        {
            return string.Join("|", Id, ServerRoot, NickName, OS, Uid, Location, Ip, CreateTime, BucketType);
        }

        /// <summary>True when the client's id names this device: bare, wrapped "5c0b&lt;id&gt;4b5z", or its server root.</summary>
        public bool IsNamedBy(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }
            if (id.StartsWith("5c0b", StringComparison.Ordinal) && id.EndsWith("4b5z", StringComparison.Ordinal) && id.Length > 8)
            {
                id = id.Substring(4, id.Length - 8);
            }
            return id == Id || id == ServerRoot;
        }
    }

    /// <summary>
    /// The data folder and its files.
    /// </summary>
    public class CloudData
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        public CloudData(string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
        }

        public string Folder { get; private set; }

        public string PathOf(params string[] parts)
        {
            return Path.Combine(new[] { Folder }.Concat(parts).ToArray());
        }

        /// <summary>The records of a file, without '#' lines and blank lines; none when it is missing.</summary>
        public List<string> ReadRecords(string path)
        {
            if (!File.Exists(path))
            {
                return new List<string>();
            }
            return File.ReadAllLines(path, Utf8).Where(line => line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")).ToList();
        }

        /// <summary>Writes a file whole: into a temp name first, then over the old one.</summary>
        public void WriteAll(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + ".tmp";
            File.WriteAllText(temp, text, Utf8);
            if (File.Exists(path))
            {
                File.Replace(temp, path, null);
            }
            else
            {
                File.Move(temp, path);
            }
        }

        public string ReadText(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path, Utf8) : string.Empty;
        }

        public List<Account> Accounts()
        {
            return ReadRecords(PathOf("accounts.txt")).Select(Account.Parse).Where(a => a != null).ToList();
        }

        /// <summary>The account of a sign-in name: the account name, else the e-mail (both without case).</summary>
        public Account FindAccount(string name)
        {
            name = (name ?? string.Empty).Trim();
            List<Account> accounts = Accounts();
            return accounts.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? accounts.FirstOrDefault(a => string.Equals(a.Email, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The account when the name and password match; null otherwise.</summary>
        public Account SignIn(string name, string password)
        {
            Account account = FindAccount(name);
            return account != null && account.Password == password ? account : null;
        }

        /// <summary>Rewrites the account's line of accounts.txt, keeping every other line as it is.</summary>
        public void SaveAccount(Account account)
        {
            string path = PathOf("accounts.txt");
            List<string> lines = File.ReadAllLines(path, Utf8).ToList();
            for (int i = 0; i < lines.Count; i++)
            {
                Account old = lines[i].TrimStart().StartsWith("#") ? null : Account.Parse(lines[i]);
                if (old != null && old.Name == account.Name)
                {
                    lines[i] = account.ToString();
                }
            }
            WriteAll(path, string.Join("\n", lines) + "\n");
        }

        public List<Device> Devices(string account)
        {
            return ReadRecords(PathOf("devices", account + ".txt")).Select(Device.Parse).Where(d => d != null).ToList();
        }

        public void SaveDevices(string account, List<Device> devices)
        {
            WriteAll(PathOf("devices", account + ".txt"), string.Concat(devices.Select(d => d + "\n")));
        }

        /// <summary>Bytes of every file the engine stored for the account (all devices, files, versions and trash).</summary>
        public long UsedQuota(string account)
        {
            string folder = PathOf("store", account);
            return Directory.Exists(folder) ? new DirectoryInfo(folder).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) : 0;
        }
    }
}
