// Stands in for CDO for Exchange Management (CDOEXM COM interop, Exchange 2000/2003): the server, its
// storage groups and their mailbox and public stores, as ExchangeServer.GetExchangeStatusinfo reads
// them. The server of this machine is described in CDOEXM.txt beside this assembly, one object a line:
// its kind (StorageGroup, MailboxStoreDB, PublicStoreDB), then Name=Value fields separated by tabs,
// for example
//   StorageGroup    Name=First Storage Group    SystemFilePath=C:\Program Files\Exchsrvr\mdbdata
//   MailboxStoreDB  Name=Mailbox Store (HOST)   StorageGroup=First Storage Group    Status=cdoexmOnline
// Objects are addressed by URLs of the form "CN=<name>,CN=<storage group>,CN=InformationStore,CN=<server>".
// Without the file, or for another server, Open fails as it does where no Exchange server answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ADODB;

namespace CDOEXM
{
    /// <summary>
    /// The state of a store.
    /// </summary>
    public enum CDOEXMStoreStatus
    {
        cdoexmOnline = 0,
        cdoexmOffline = 1,
        cdoexmMounting = 2,
        cdoexmDismounting = 3
    }

    /// <summary>
    /// Binds a management object to one item of the server's directory.
    /// </summary>
    public interface IDataSource2
    {
        void Open(string SourceURL, object ActiveConnection, ConnectModeEnum Mode, RecordCreateOptionsEnum CreateOptions, RecordOpenOptionsEnum Options, string UserName, string Password);
    }

    public interface IStorageGroup
    {
        IDataSource2 DataSource { get; }

        string Name { get; }

        string SystemFilePath { get; }

        object[] MailboxStoreDBs { get; }

        object[] PublicStoreDBs { get; }
    }

    public interface MailboxStoreDB
    {
        IDataSource2 DataSource { get; }

        string Name { get; }

        CDOEXMStoreStatus Status { get; }

        int StoreQuota { get; }

        int OverQuotaLimit { get; }

        int HardLimit { get; }
    }

    public interface PublicStoreDB
    {
        IDataSource2 DataSource { get; }

        string Name { get; }

        CDOEXMStoreStatus Status { get; }
    }

    /// <summary>
    /// The Exchange server: opened by its name, it lists the URLs of its storage groups.
    /// </summary>
    public class ExchangeServerClass : IDataSource2
    {
        private string server;

        public IDataSource2 DataSource
        {
            get { return this; }
        }

        public object[] StorageGroups
        {
            get
            {
                return Directory.Records(server, "StorageGroup", null)
                    .Select(r => (object)Directory.Url(server, r["Name"])).ToArray();
            }
        }

        public void Open(string SourceURL, object ActiveConnection, ConnectModeEnum Mode, RecordCreateOptionsEnum CreateOptions, RecordOpenOptionsEnum Options, string UserName, string Password)
        {
            string name = Directory.Parts(SourceURL).Last();
            Directory.Find(name, "StorageGroup", null, null);
            server = name;
        }
    }

    /// <summary>
    /// One store or storage group, read from the directory when its URL is opened.
    /// </summary>
    public abstract class DirectoryItem : IDataSource2
    {
        private readonly string kind;
        protected string server;
        protected Dictionary<string, string> record = new Dictionary<string, string>();

        protected DirectoryItem(string kind)
        {
            this.kind = kind;
        }

        public IDataSource2 DataSource
        {
            get { return this; }
        }

        public string Name
        {
            get { return Field("Name"); }
        }

        public CDOEXMStoreStatus Status
        {
            get { return (CDOEXMStoreStatus)Enum.Parse(typeof(CDOEXMStoreStatus), Field("Status") == string.Empty ? "cdoexmOffline" : Field("Status")); }
        }

        public void Open(string SourceURL, object ActiveConnection, ConnectModeEnum Mode, RecordCreateOptionsEnum CreateOptions, RecordOpenOptionsEnum Options, string UserName, string Password)
        {
            string[] parts = Directory.Parts(SourceURL);
            if (parts.Length < (kind == "StorageGroup" ? 2 : 3))
            {
                throw new COMException("The URL '" + SourceURL + "' does not name a " + kind + ".", unchecked((int)0x80070057));
            }
            server = parts.Last();
            string group = kind == "StorageGroup" ? null : parts[1];
            record = Directory.Find(server, kind, parts[0], group);
        }

        protected string Field(string name)
        {
            string value;
            return record.TryGetValue(name, out value) ? value : string.Empty;
        }

        protected int Number(string name)
        {
            int value;
            return int.TryParse(Field(name), out value) ? value : 0;
        }
    }

    public class StorageGroupClass : DirectoryItem, IStorageGroup
    {
        public StorageGroupClass() : base("StorageGroup")
        {
        }

        public string SystemFilePath
        {
            get { return Field("SystemFilePath"); }
        }

        public object[] MailboxStoreDBs
        {
            get { return Stores("MailboxStoreDB"); }
        }

        public object[] PublicStoreDBs
        {
            get { return Stores("PublicStoreDB"); }
        }

        private object[] Stores(string storeKind)
        {
            return Directory.Records(server, storeKind, Name)
                .Select(r => (object)Directory.Url(server, r["Name"], Name)).ToArray();
        }
    }

    public class MailboxStoreDBClass : DirectoryItem, MailboxStoreDB
    {
        public MailboxStoreDBClass() : base("MailboxStoreDB")
        {
        }

        /// <summary>Kilobytes at which a warning is sent.</summary>
        public int StoreQuota
        {
            get { return Number("StoreQuota"); }
        }

        /// <summary>Kilobytes at which sending is refused.</summary>
        public int OverQuotaLimit
        {
            get { return Number("OverQuotaLimit"); }
        }

        /// <summary>Kilobytes at which sending and receiving are refused.</summary>
        public int HardLimit
        {
            get { return Number("HardLimit"); }
        }
    }

    public class PublicStoreDBClass : DirectoryItem, PublicStoreDB
    {
        public PublicStoreDBClass() : base("PublicStoreDB")
        {
        }
    }

    /// <summary>
    /// The directory of this machine's Exchange server, kept in CDOEXM.txt.
    /// </summary>
    internal static class Directory
    {
        internal static string StatePath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(Directory).Assembly.Location), "CDOEXM.txt"); }
        }

        internal static string Url(string server, string name, string group = null)
        {
            return "CN=" + name + (group == null ? string.Empty : ",CN=" + group) + ",CN=InformationStore,CN=" + server;
        }

        /// <summary>The names in a URL, innermost first, without "InformationStore".</summary>
        internal static string[] Parts(string url)
        {
            return (url ?? string.Empty).Split(',')
                .Select(p => p.Trim())
                .Select(p => p.StartsWith("CN=", StringComparison.OrdinalIgnoreCase) ? p.Substring(3) : p)
                .Where(p => p.Length > 0 && !p.Equals("InformationStore", StringComparison.OrdinalIgnoreCase))
                .ToArray();
        }

        internal static List<Dictionary<string, string>> Records(string server, string kind, string group)
        {
            if (server == null)
            {
                throw new COMException("The data source is not open.", unchecked((int)0x80040E21));
            }
            return Load().Where(r => r["Kind"] == kind
                && (group == null || string.Equals(Value(r, "StorageGroup"), group, StringComparison.OrdinalIgnoreCase))).ToList();
        }

        /// <summary>
        /// The named object (any object of the kind when name is null) on this machine's server.
        /// </summary>
        internal static Dictionary<string, string> Find(string server, string kind, string name, string group)
        {
            if (!string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase) || !File.Exists(StatePath))
            {
                throw new COMException("The Exchange server '" + server + "' could not be found.", unchecked((int)0x80072030));
            }
            Dictionary<string, string> found = Records(server, kind, group)
                .FirstOrDefault(r => name == null || string.Equals(r["Name"], name, StringComparison.OrdinalIgnoreCase));
            if (found == null && name != null)
            {
                throw new COMException("There is no " + kind + " '" + name + "' on '" + server + "'.", unchecked((int)0x80072030));
            }
            return found;
        }

        private static string Value(Dictionary<string, string> record, string name)
        {
            string value;
            return record.TryGetValue(name, out value) ? value : null;
        }

        private static List<Dictionary<string, string>> Load()
        {
            List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();
            foreach (string line in File.ReadAllLines(StatePath))
            {
                string[] fields = line.Split('\t');
                if (fields[0].Trim().Length == 0)
                {
                    continue;
                }
                Dictionary<string, string> record = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                record["Kind"] = fields[0].Trim();
                foreach (string field in fields.Skip(1))
                {
                    int equals = field.IndexOf('=');
                    if (equals > 0)
                    {
                        record[field.Substring(0, equals).Trim()] = field.Substring(equals + 1).Trim();
                    }
                }
                if (!record.ContainsKey("Name"))
                {
                    record["Name"] = string.Empty;
                }
                records.Add(record);
            }
            return records;
        }
    }
}
