namespace IDComponent.Log
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Reads the operation logs. Each finished operation leaves one XML file in the profile's
    /// Session\LOGXML folder, its root element carrying optype, datetime ("MM/dd/yyyy HH:mm:ss"),
    /// duration, status, files, bkpfiles, type, size, alert, mpc, lpath, filename and username.
    /// A session log is text whose summary section starts at a line holding "Summary".
    /// </summary>
    public class LogManager
    {
        private static readonly LogManager m_Instance = new LogManager();
        private static readonly string[] Columns = { "OpType", "DateTime", "Duration", "Status", "Files", "BkpFiles", "Type", "Size", "Alert", "MPC", "LPath", "FileName", "Username" };

        public static LogManager Instance
        {
            get { return m_Instance; }
        }

        /// <summary>One row per log in the folder dated on or after <paramref name="dtFrom"/>.</summary>
        public DataTable GetLogDetails(string sLogFolder, DateTime dtFrom, bool bIncludeSubFolders)
        {
            DataTable table = new DataTable("Logs");
            foreach (string column in Columns)
            {
                table.Columns.Add(column, column == "DateTime" ? typeof(DateTime) : typeof(string));
            }
            if (!Directory.Exists(sLogFolder))
            {
                return table;
            }
            foreach (string file in Directory.GetFiles(sLogFolder, "*.xml", bIncludeSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                try
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(file);
                    XmlElement log = document.DocumentElement;
                    DateTime time;
                    if (!DateTime.TryParseExact(log.GetAttribute("datetime"), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time) || time < dtFrom)
                    {
                        continue;
                    }
                    DataRow row = table.NewRow();
                    for (int i = 0; i < Columns.Length; i++)
                    {
                        row[i] = i == 1 ? (object)time : log.GetAttribute(Columns[i].ToLowerInvariant());
                    }
                    if (string.IsNullOrEmpty((string)row["FileName"]))
                    {
                        row["FileName"] = file;
                    }
                    table.Rows.Add(row);
                }
                catch (XmlException)
                {
                    // a log still being written is skipped
                }
            }
            return table;
        }

        /// <summary>The summary section of a session log, or "" when it has none.</summary>
        public string GetLogSummarySection(string sSessionFile)
        {
            string[] lines = File.ReadAllLines(sSessionFile);
            int start = Array.FindIndex(lines, l => l.IndexOf("Summary", StringComparison.OrdinalIgnoreCase) >= 0);
            if (start < 0)
            {
                return string.Empty;
            }
            StringBuilder summary = new StringBuilder();
            for (int i = start; i < lines.Length; i++)
            {
                summary.AppendLine(lines[i]);
            }
            return summary.ToString();
        }
    }
}
