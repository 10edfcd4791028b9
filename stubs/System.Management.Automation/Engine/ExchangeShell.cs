// Part of the stand-in for Windows PowerShell with the Exchange management snap-ins: runs the
// commands that callers send against a small Exchange organisation kept in ExchangeShell.txt beside
// this assembly (one object a line: its kind, then Name=Value fields separated by tabs). When the file
// is missing, an organisation of this machine is written: one mailbox server, a mailbox and a public
// folder database, and two mailboxes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Text;

namespace System.Management.Automation.Engine
{
    /// <summary>
    /// One object of the organisation: its kind and its fields, in file order.
    /// </summary>
    internal class ShellRecord
    {
        internal string Kind;
        internal List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        internal string this[string name]
        {
            get
            {
                foreach (KeyValuePair<string, string> field in Fields)
                {
                    if (field.Key.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        return field.Value;
                    }
                }
                return null;
            }
            set
            {
                int index = Fields.FindIndex(f => f.Key.Equals(name, StringComparison.OrdinalIgnoreCase));
                KeyValuePair<string, string> field = new KeyValuePair<string, string>(name, value ?? string.Empty);
                if (index < 0)
                {
                    Fields.Add(field);
                }
                else
                {
                    Fields[index] = field;
                }
            }
        }
    }

    /// <summary>
    /// The commands a runspace knows, and the organisation they read and change.
    /// </summary>
    internal static class ExchangeShell
    {
        private const string Server = "MailboxServer";
        private const string MailboxDatabase = "MailboxDatabase";
        private const string PublicFolderDatabase = "PublicFolderDatabase";
        private const string Mailbox = "Mailbox";
        private const string ExportRequest = "MailboxExportRequest";
        private const string ImportRequest = "MailboxImportRequest";
        private const string RoleAssignment = "ManagementRoleAssignment";

        /// <summary>Fields only filled when a database is read with -Status.</summary>
        private static readonly string[] StatusFields = { "Mounted", "LastFullBackup", "LastIncrementalBackup" };

        private static readonly string[] ExecutionPolicies = { "Unrestricted", "RemoteSigned", "AllSigned", "Restricted", "Default", "Bypass", "Undefined" };

        private static readonly object sync = new object();

        internal static string StatePath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(ExchangeShell).Assembly.Location), "ExchangeShell.txt"); }
        }

        /// <summary>
        /// Runs one command on the previous command's output and returns its own.
        /// </summary>
        internal static Collection<PSObject> Run(Runspace runspace, Command command, Collection<PSObject> input)
        {
            string name = command.CommandText.Trim().ToLowerInvariant();
            switch (name)
            {
                // Only the full name is matched. Real PowerShell also runs Where-Object through
                // its aliases where and ?, which here fall through to the Exchange commands and
                // are reported as not recognised.
                case "where-object":
                    ScriptFilter filter = Argument(runspace, command, "FilterScript", 0) as ScriptFilter;
                    if (filter == null)
                    {
                        throw new InvalidOperationException("Where-Object needs a filter script.");
                    }
                    object operand = Resolve(runspace, filter.Operand);
                    return new Collection<PSObject>((input ?? new Collection<PSObject>()).Where(o => filter.Matches(o, operand)).ToList());
                case "set-executionpolicy":
                    string policy = Convert.ToString(Argument(runspace, command, "ExecutionPolicy", 0));
                    if (!ExecutionPolicies.Contains(policy, StringComparer.OrdinalIgnoreCase))
                    {
                        throw new ArgumentException("Cannot bind parameter 'ExecutionPolicy' to the value '" + policy + "'.");
                    }
                    // The policy name is only checked against the known values and nothing is
                    // changed, whereas the real Set-ExecutionPolicy stores the new policy for its
                    // scope.
                    return new Collection<PSObject>();
            }
            if (!runspace.ExchangeCommands)
            {
                throw new InvalidOperationException("The term '" + command.CommandText + "' is not recognized as the name of a cmdlet, function, script file, or operable program.");
            }
            lock (sync)
            {
                List<ShellRecord> organisation = Load();
                Collection<PSObject> output = RunExchange(runspace, command, name, organisation);
                Save(organisation);
                return output;
            }
        }

        private static Collection<PSObject> RunExchange(Runspace runspace, Command command, string name, List<ShellRecord> organisation)
        {
            switch (name)
            {
                case "get-mailboxserver":
                    return Output(organisation.Where(r => r.Kind == Server), false);
                case "get-mailboxdatabase":
                    return GetDatabases(runspace, command, organisation, MailboxDatabase);
                case "get-publicfolderdatabase":
                    return GetDatabases(runspace, command, organisation, PublicFolderDatabase);
                case "get-mailbox":
                    string database = Text(runspace, command, "Database", -1);
                    return Output(organisation.Where(r => r.Kind == Mailbox && (database == null || Same(r["Database"], database))), false);
                case "mount-database":
                    ShellRecord mount = FindDatabase(organisation, Text(runspace, command, "Identity", 0));
                    mount["Mounted"] = "True";
                    return new Collection<PSObject>();
                case "new-mailboxdatabase":
                    return Output(new[] { NewDatabase(runspace, command, organisation) }, true);
                case "new-managementroleassignment":
                    ShellRecord assignment = new ShellRecord { Kind = RoleAssignment };
                    assignment["Role"] = Text(runspace, command, "Role", -1);
                    assignment["RoleAssigneeName"] = Text(runspace, command, "User", -1);
                    assignment["Name"] = assignment["Role"] + "-" + assignment["RoleAssigneeName"];
                    organisation.RemoveAll(r => r.Kind == RoleAssignment && Same(r["Name"], assignment["Name"]));
                    organisation.Add(assignment);
                    return Output(new[] { assignment }, false);
                case "new-mailboxexportrequest":
                    return Output(new[] { NewRequest(runspace, command, organisation, ExportRequest, "MailboxExport") }, false);
                case "new-mailboximportrequest":
                    return Output(new[] { NewRequest(runspace, command, organisation, ImportRequest, "MailboxImport") }, false);
                case "get-mailboxexportrequest":
                    return GetRequests(runspace, command, organisation, ExportRequest);
                case "get-mailboximportrequest":
                    return GetRequests(runspace, command, organisation, ImportRequest);
                case "remove-mailboxexportrequest":
                    ShellRecord request = FindRequest(organisation, ExportRequest, Text(runspace, command, "Identity", 0));
                    organisation.Remove(request);
                    return new Collection<PSObject>();
            }
            throw new InvalidOperationException("The term '" + command.CommandText + "' is not recognized as the name of a cmdlet, function, script file, or operable program.");
        }

        private static Collection<PSObject> GetDatabases(Runspace runspace, Command command, List<ShellRecord> organisation, string kind)
        {
            string identity = Text(runspace, command, "Identity", 0);
            bool status = IsSet(runspace, command, "Status");
            List<ShellRecord> found = organisation.Where(r => r.Kind == kind && (identity == null || Same(r["Name"], identity))).ToList();
            if (identity != null && found.Count == 0)
            {
                throw new InvalidOperationException("The specified database \"" + identity + "\" couldn't be found.");
            }
            return Output(found, status);
        }

        private static ShellRecord NewDatabase(Runspace runspace, Command command, List<ShellRecord> organisation)
        {
            string name = Text(runspace, command, "Name", 0);
            string server = Text(runspace, command, "Server", -1);
            if (string.IsNullOrEmpty(name) || organisation.Any(r => (r.Kind == MailboxDatabase || r.Kind == PublicFolderDatabase) && Same(r["Name"], name)))
            {
                throw new InvalidOperationException("A database named \"" + name + "\" can't be created.");
            }
            if (!organisation.Any(r => r.Kind == Server && Same(r["Name"], server)))
            {
                throw new InvalidOperationException("The Mailbox server \"" + server + "\" couldn't be found.");
            }
            bool recovery = IsSet(runspace, command, "Recovery");
            int count = organisation.Count(r => r.Kind == MailboxDatabase || r.Kind == PublicFolderDatabase);
            ShellRecord database = new ShellRecord { Kind = MailboxDatabase };
            database["Name"] = name;
            database["Server"] = server;
            database["Guid"] = Guid.NewGuid().ToString();
            database["Recovery"] = recovery.ToString();
            database["Mounted"] = "False";
            // A recovery database exists to take restored files.
            database["AllowFileRestore"] = recovery.ToString();
            database["EdbFilePath"] = Text(runspace, command, "EdbFilePath", -1);
            database["LogFolderPath"] = Text(runspace, command, "LogFolderPath", -1);
            database["LogFilePrefix"] = "E" + count.ToString("X2", CultureInfo.InvariantCulture);
            database["CircularLoggingEnabled"] = "False";
            database["ReplicationType"] = "None";
            database["LastFullBackup"] = string.Empty;
            database["LastIncrementalBackup"] = string.Empty;
            organisation.Add(database);
            return database;
        }

        private static ShellRecord NewRequest(Runspace runspace, Command command, List<ShellRecord> organisation, string kind, string defaultName)
        {
            ShellRecord mailbox = FindMailbox(organisation, Text(runspace, command, "Mailbox", 0));
            string name = Text(runspace, command, "Name", -1) ?? defaultName;
            string filePath = Text(runspace, command, "FilePath", -1);
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentException("The FilePath parameter is required.");
            }
            if (organisation.Any(r => r.Kind == kind && Same(r["Mailbox"], mailbox["Name"]) && Same(r["Name"], name)))
            {
                throw new InvalidOperationException("The request \"" + name + "\" already exists for \"" + mailbox["Name"] + "\".");
            }
            ShellRecord request = new ShellRecord { Kind = kind };
            request["Name"] = name;
            request["Mailbox"] = mailbox["Name"];
            request["FilePath"] = filePath;
            request["Status"] = "Queued";
            organisation.Add(request);
            return request;
        }

        /// <summary>
        /// Each look at a request moves it on one step: Queued, InProgress, Completed.
        /// </summary>
        private static Collection<PSObject> GetRequests(Runspace runspace, Command command, List<ShellRecord> organisation, string kind)
        {
            string name = Text(runspace, command, "Name", -1);
            List<ShellRecord> found = organisation.Where(r => r.Kind == kind && (name == null || Same(r["Name"], name))).ToList();
            foreach (ShellRecord request in found)
            {
                // In Exchange a request moves through its states as the server works on it, not by
                // being read. Here a new request is Queued, the first read makes it InProgress,
                // and the second and every later read make it Completed, so a caller that never
                // reads it never sees it finish.
                request["Status"] = request["Status"] == "Queued" ? "InProgress" : "Completed";
            }
            return Output(found, false);
        }

        private static ShellRecord FindDatabase(List<ShellRecord> organisation, string identity)
        {
            ShellRecord database = organisation.FirstOrDefault(r => (r.Kind == MailboxDatabase || r.Kind == PublicFolderDatabase) && Same(r["Name"], identity));
            if (database == null)
            {
                throw new InvalidOperationException("The specified database \"" + identity + "\" couldn't be found.");
            }
            return database;
        }

        private static ShellRecord FindMailbox(List<ShellRecord> organisation, string identity)
        {
            ShellRecord mailbox = organisation.FirstOrDefault(r => r.Kind == Mailbox && IsMailbox(r, identity));
            if (mailbox == null)
            {
                throw new InvalidOperationException("The operation couldn't be performed because object '" + identity + "' couldn't be found.");
            }
            return mailbox;
        }

        /// <summary>
        /// A request's identity is "mailbox\name".
        /// </summary>
        private static ShellRecord FindRequest(List<ShellRecord> organisation, string kind, string identity)
        {
            ShellRecord request = organisation.FirstOrDefault(r => r.Kind == kind && IsRequest(organisation, r, identity));
            if (request == null)
            {
                throw new InvalidOperationException("The request \"" + identity + "\" couldn't be found.");
            }
            return request;
        }

        private static bool IsRequest(List<ShellRecord> organisation, ShellRecord request, string identity)
        {
            int slash = (identity ?? string.Empty).LastIndexOf('\\');
            if (slash < 0)
            {
                return Same(request["Name"], identity);
            }
            string mailbox = identity.Substring(0, slash);
            return Same(request["Name"], identity.Substring(slash + 1))
                && organisation.Any(r => r.Kind == Mailbox && Same(r["Name"], request["Mailbox"]) && IsMailbox(r, mailbox));
        }

        /// <summary>
        /// A mailbox is named by its name, alias, address or "OU/name".
        /// </summary>
        private static bool IsMailbox(ShellRecord mailbox, string identity)
        {
            return Same(mailbox["Name"], identity) || Same(mailbox["Alias"], identity) || Same(mailbox["PrimarySmtpAddress"], identity)
                || Same(mailbox["OrganizationalUnit"] + "/" + mailbox["Name"], identity);
        }

        private static bool Same(string a, string b)
        {
            return a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Objects as PowerShell hands them out: BaseObject is the object's name, fields become typed
        /// properties (an empty field is null).
        /// </summary>
        private static Collection<PSObject> Output(IEnumerable<ShellRecord> records, bool status)
        {
            Collection<PSObject> output = new Collection<PSObject>();
            foreach (ShellRecord record in records)
            {
                // The PSObject wraps only the name string, with the fields attached as properties.
                // Exchange cmdlets return their own typed objects, such as a database or a
                // mailbox, so code that uses BaseObject as such an object gets a string here.
                PSObject item = new PSObject(record["Name"]);
                foreach (KeyValuePair<string, string> field in record.Fields)
                {
                    bool unread = !status && (record.Kind == MailboxDatabase || record.Kind == PublicFolderDatabase)
                        && StatusFields.Contains(field.Key, StringComparer.OrdinalIgnoreCase);
                    item.Add(field.Key, unread ? null : Typed(field.Key, field.Value));
                }
                output.Add(item);
            }
            return output;
        }

        private static object Typed(string name, string value)
        {
            bool flag;
            DateTime time;
            Guid guid;
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            if (bool.TryParse(value, out flag))
            {
                return flag;
            }
            if (name.EndsWith("Backup", StringComparison.OrdinalIgnoreCase) && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                return time;
            }
            if (name.Equals("Guid", StringComparison.OrdinalIgnoreCase) && Guid.TryParse(value, out guid))
            {
                return guid;
            }
            // Apart from true/false values, dates in the backup fields and the Guid, every field
            // stays a string. Exchange gives fields such as the database paths and the server
            // their own types.
            return value;
        }

        /// <summary>
        /// A named parameter, or the positional one at the given place (-1: named only), with $variables
        /// read from the session.
        /// </summary>
        private static object Argument(Runspace runspace, Command command, string name, int position)
        {
            int positional = 0;
            foreach (CommandParameter parameter in command.Parameters)
            {
                // Names must match in full. Real PowerShell also binds any unambiguous prefix,
                // such as -Stat for -Status, which here is simply not found and gives null.
                if (parameter.Name == null ? positional++ == position : parameter.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return Resolve(runspace, parameter.Value);
                }
            }
            return null;
        }

        private static string Text(Runspace runspace, Command command, string name, int position)
        {
            object value = Argument(runspace, command, name, position);
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static bool IsSet(Runspace runspace, Command command, string name)
        {
            object value = Argument(runspace, command, name, -1);
            return value is bool ? (bool)value : value != null;
        }

        private static object Resolve(Runspace runspace, object value)
        {
            ScriptVariable variable = value as ScriptVariable;
            return variable == null ? value : runspace.SessionStateProxy.GetVariable(variable.Name);
        }

        private static List<ShellRecord> Load()
        {
            if (!File.Exists(StatePath))
            {
                List<ShellRecord> seeded = Seed();
                Save(seeded);
                return seeded;
            }
            List<ShellRecord> organisation = new List<ShellRecord>();
            foreach (string line in File.ReadAllLines(StatePath, Encoding.UTF8))
            {
                if (line.Trim().Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                string[] parts = line.Split('\t');
                ShellRecord record = new ShellRecord { Kind = parts[0].Trim() };
                for (int i = 1; i < parts.Length; i++)
                {
                    int equals = parts[i].IndexOf('=');
                    if (equals > 0)
                    {
                        record[parts[i].Substring(0, equals)] = parts[i].Substring(equals + 1);
                    }
                }
                organisation.Add(record);
            }
            return organisation;
        }

        private static void Save(List<ShellRecord> organisation)
        {
            StringBuilder text = new StringBuilder();
            foreach (ShellRecord record in organisation)
            {
                text.Append(record.Kind);
                foreach (KeyValuePair<string, string> field in record.Fields)
                {
                    text.Append('\t').Append(field.Key).Append('=').Append(field.Value);
                }
                text.AppendLine();
            }
            File.WriteAllText(StatePath, text.ToString(), new UTF8Encoding(false));
        }

        private static List<ShellRecord> Seed()
        {
            string server = Environment.MachineName;
            string domain = Environment.UserDomainName.ToLowerInvariant() + ".local";
            string root = @"C:\Program Files\Microsoft\Exchange Server\V14\Mailbox\";
            List<ShellRecord> organisation = new List<ShellRecord>();
            ShellRecord host = new ShellRecord { Kind = Server };
            host["Name"] = server;
            organisation.Add(host);
            string[][] databases = { new[] { MailboxDatabase, "Mailbox Database 01", "E00" }, new[] { PublicFolderDatabase, "Public Folder Database 01", "E01" } };
            foreach (string[] db in databases)
            {
                ShellRecord database = new ShellRecord { Kind = db[0] };
                database["Name"] = db[1];
                database["Server"] = server;
                database["Guid"] = Guid.NewGuid().ToString();
                database["Recovery"] = "False";
                database["Mounted"] = "True";
                database["AllowFileRestore"] = "False";
                database["EdbFilePath"] = root + db[1] + "\\" + db[1] + ".edb";
                database["LogFolderPath"] = root + db[1];
                database["LogFilePrefix"] = db[2];
                database["CircularLoggingEnabled"] = "False";
                database["ReplicationType"] = "None";
                database["LastFullBackup"] = string.Empty;
                database["LastIncrementalBackup"] = string.Empty;
                organisation.Add(database);
            }
            string[] names = { "Administrator", "DiscoverySearchMailbox {D919BA05-46A6-415f-80AD-7E09334BB852}" };
            foreach (string name in names)
            {
                ShellRecord mailbox = new ShellRecord { Kind = Mailbox };
                mailbox["Name"] = name;
                mailbox["Alias"] = name.Replace(" ", string.Empty);
                mailbox["Database"] = "Mailbox Database 01";
                mailbox["OrganizationalUnit"] = domain + "/Users";
                mailbox["PrimarySmtpAddress"] = mailbox["Alias"] + "@" + domain;
                organisation.Add(mailbox);
            }
            return organisation;
        }
    }
}
