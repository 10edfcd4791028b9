namespace IDComponent.AdvanceBackup.SQLUserDefinedTypes
{
    /// <summary>A database of an SQL Server instance: name and size in KB.</summary>
    public class DatabaseDetail
    {
        public string Name { get; set; }
        public string Size { get; set; }
    }

    /// <summary>
    /// A SQL Server dump picked for restore (the service's answer to SQLParseDMP): the dump file,
    /// the data and log files it holds, the network path it was read from, and the database name
    /// and data and log folders to restore to.
    /// </summary>
    public class DMPDetails
    {
        public string sDMPName { get; set; }
        public string sDMPDataPath { get; set; }
        public string sDMPLogPath { get; set; }
        public string sOriginalUncPath { get; set; }
        public string sRstDataBaseName { get; set; }
        public string sRstDataName { get; set; }
        public string sRstDataPath { get; set; }
        public string sRstLogPath { get; set; }
    }

    /// <summary>The outcome ("Completed" or "Failed") of restoring one dump.</summary>
    public class SQLRestoreStatus
    {
        public string DBName { get; set; }
        public string Status { get; set; }
    }
}

namespace IDComponent.AdvanceBackup.SQL
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.IO;
    using IDComponent.AdvanceBackup.SQLUserDefinedTypes;

    /// <summary>
    /// Lists the databases of an SQL Server instance. GetDatabaseFromDLL asks the server and
    /// writes one "name|size" line per database into OutputLog, or the failure into ErrorLog
    /// (both under AppPath); GetDatabaseList reads OutputLog back.
    /// </summary>
    public class SQLInstance
    {
        public string ServerName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string TraceFile { get; set; }
        public string ErrorLog { get; set; }
        public string OutputLog { get; set; }
        public string Error { get; set; }
        public string AppPath { get; set; }

        /// <summary>The folder of this library's data (the common data folder).</summary>
        public string LocalAppPath
        {
            get { return IDComponent.Utility.Util.GetAppDataPath().TrimEnd('\\', '/'); }
        }

        public void GetDatabaseFromDLL()
        {
            SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder { DataSource = ServerName, InitialCatalog = "master", ConnectTimeout = 15 };
            if (string.IsNullOrEmpty(Username))
            {
                connection.IntegratedSecurity = true;
            }
            else
            {
                connection.UserID = Username;
                connection.Password = Password;
            }
            try
            {
                List<string> lines = new List<string>();
                using (SqlConnection sql = new SqlConnection(connection.ConnectionString))
                using (SqlCommand command = new SqlCommand("SELECT d.name, SUM(CAST(f.size AS BIGINT)) * 8 FROM sys.databases d JOIN sys.master_files f ON f.database_id = d.database_id GROUP BY d.name", sql))
                {
                    sql.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            lines.Add(reader.GetString(0) + "|" + Convert.ToString(reader.GetValue(1)));
                        }
                    }
                }
                File.WriteAllLines(AppPath + OutputLog, lines.ToArray());
            }
            catch (Exception ex)
            {
                File.WriteAllText(AppPath + ErrorLog, ex.Message);
                File.AppendAllText(AppPath + TraceFile, DateTime.Now + " GetDatabaseFromDLL " + ServerName + ": " + ex + Environment.NewLine);
            }
        }

        public List<DatabaseDetail> GetDatabaseList()
        {
            List<DatabaseDetail> databases = new List<DatabaseDetail>();
            if (!File.Exists(AppPath + OutputLog))
            {
                return databases;
            }
            foreach (string line in File.ReadAllLines(AppPath + OutputLog))
            {
                string[] parts = line.Split('|');
                if (parts[0].Length > 0)
                {
                    databases.Add(new DatabaseDetail { Name = parts[0], Size = parts.Length > 1 ? parts[1] : "0" });
                }
            }
            return databases;
        }
    }
}
