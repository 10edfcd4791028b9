using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace IDComponent.Utility
{
    /// <summary>
    /// Trace files, session logs and their XML summaries, where the error report and the log
    /// views read them.
    /// </summary>
    public partial class Util
    {
        /// <summary>A trace file is cut to its last half when it grows past this size.</summary>
        private const long MaxTraceSize = 5 * 1024 * 1024;

        /// <summary>The operation a system backup trace line belongs to.</summary>
        public enum Operation
        {
            None,
            SystemBackup,
            backup
        }

        /// <summary>
        /// Appends a time-stamped line to the trace: IBCOMMON\TraceFile.txt, or
        /// IBCOMMON\profile\TraceFile.txt for a helper bound to a profile.
        /// </summary>
        public void Write_Trace(string strMessage)
        {
            string folder = string.IsNullOrEmpty(m_ProfileName) ? CommonFolder : CommonFolder + m_ProfileName + "\\";
            AppendTrace(folder + "TraceFile.txt", strMessage, Encoding.Unicode);
        }

        /// <summary>Appends a line to the service trace named in the resource data.</summary>
        public void WriteServiceTrace(string strMessage)
        {
            AppendTrace(CommonFolder + Resource("ServiceTraceFileName", "ServiceTrace.txt"), strMessage, Encoding.ASCII);
        }

        /// <summary>Appends a line to the trace of entire machine backup and restore.</summary>
        public void Write_SystemBkpRestrTrace(string strMessage)
        {
            Write_SystemBkpRestrTrace(strMessage, Operation.None);
        }

        /// <summary>Appends a line, tagged with its operation, to IBCOMMON\SystemBkpTrace.txt.</summary>
        public void Write_SystemBkpRestrTrace(string strMessage, Operation operation)
        {
            string text = operation == Operation.None ? strMessage : "[" + operation + "] " + strMessage;
            AppendTrace(CommonFolder + "SystemBkpTrace.txt", text, new UTF8Encoding(true));
        }

        /// <summary>Starts a new session log with the header line (nType 0) or adds a line to it.</summary>
        public void Write_Log(string strSessionFile, string strMessage)
        {
            Write_Log(strSessionFile, strMessage, string.Equals(strMessage, "[HEADER:]") ? 0 : 2);
        }

        /// <summary>
        /// Writes to a session log. nType 0 starts the file anew; other types add a line. A bare
        /// file name is placed in the user's Session\Backup folder, a name starting with "\" under
        /// IBCOMMON, and a full path is used as it is.
        /// </summary>
        public void Write_Log(string strSessionFile, string strMessage, int nType)
        {
            if (string.IsNullOrEmpty(strSessionFile))
            {
                return;
            }
            string path = SessionLogPath(strSessionFile);
            WriteText(path, (strMessage ?? string.Empty) + Environment.NewLine, Encoding.Unicode, nType != 0);
        }

        /// <summary>Gives a new session log name from the current time, e.g. LOGFILE_2024-01-31_10-05-09-123.txt; always true.</summary>
        public static bool CreateTimeStampFile(ref string strFileName)
        {
            strFileName = "LOGFILE_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff", CultureInfo.InvariantCulture) + ".txt";
            return true;
        }

        /// <summary>Gives a new session log name for continuous backup and archive cleanup.</summary>
        public static string CreateCDPTimeStampFile()
        {
            return "LOGFILE_CDP_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff", CultureInfo.InvariantCulture) + ".txt";
        }

        /// <summary>Gives the XML summary name that belongs to a session log name.</summary>
        public static void CreateXMLTimeStampFile(string strSessionFile, ref string strXmlFileName)
        {
            string name = Path.GetFileNameWithoutExtension((strSessionFile ?? string.Empty).Replace('\\', '/').Split('/').Last());
            strXmlFileName = (string.IsNullOrEmpty(name) ? "LOGFILE_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture) : name) + ".xml";
        }

        /// <summary>
        /// Adds one operation to the user's log summary (IBCOMMON\user\LogSummary.xml), which the
        /// log views list: times, log file, status, counts, operation and whether it was scheduled.
        /// </summary>
        public void WriteToXMLFile(DateTime dtStart, DateTime dtEnd, string strUserName, string strLogFile, int nStatus, long nTotalFiles, long nBackedUpFiles, long nFailedFiles, long nTotalSize, string strOperation, string strBackupSet, bool bScheduled)
        {
            string path = NativePath(UserFolder(strUserName) + "LogSummary.xml");
            try
            {
                lock (s_FileLock)
                {
                    XmlDocument document = new XmlDocument();
                    if (File.Exists(path))
                    {
                        document.Load(path);
                    }
                    else
                    {
                        document.AppendChild(document.CreateElement("logs"));
                    }
                    XmlElement item = document.CreateElement("log");
                    item.SetAttribute("start", dtStart.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                    item.SetAttribute("end", dtEnd.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
                    item.SetAttribute("file", strLogFile ?? string.Empty);
                    item.SetAttribute("status", nStatus.ToString());
                    item.SetAttribute("total", nTotalFiles.ToString());
                    item.SetAttribute("done", nBackedUpFiles.ToString());
                    item.SetAttribute("failed", nFailedFiles.ToString());
                    item.SetAttribute("size", nTotalSize.ToString());
                    item.SetAttribute("operation", strOperation ?? string.Empty);
                    item.SetAttribute("set", strBackupSet ?? string.Empty);
                    item.SetAttribute("scheduled", bScheduled ? "1" : "0");
                    document.DocumentElement.AppendChild(item);
                    EnsureFolderOf(path);
                    document.Save(path);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("WriteToXMLFile: " + ex.Message);
            }
        }

        /// <summary>Overload for image sizes given as long counts.</summary>
        public void WriteToXMLFile(DateTime dtStart, DateTime dtEnd, string strUserName, string strLogFile, int nStatus, int nTotalFiles, int nBackedUpFiles, int nFailedFiles, int nTotalSize, string strOperation, string strBackupSet, bool bScheduled)
        {
            WriteToXMLFile(dtStart, dtEnd, strUserName, strLogFile, nStatus, (long)nTotalFiles, (long)nBackedUpFiles, (long)nFailedFiles, (long)nTotalSize, strOperation, strBackupSet, bScheduled);
        }

        /// <summary>
        /// Removes a session log and its entry among the operation logs (Session\LOGXML). strItem is
        /// the log file name as the log view lists it, or an item with its filename attribute.
        /// </summary>
        public bool DeleteLogItem(string strProfileName, string strItem)
        {
            try
            {
                string name = GetAttributeValue("filename=\"", strItem);
                if (string.IsNullOrEmpty(name))
                {
                    name = (strItem ?? string.Empty).Trim();
                }
                name = Path.GetFileName(name.Replace('\\', '/'));
                if (string.IsNullOrEmpty(name))
                {
                    return false;
                }
                bool deleted = false;
                string profileFolder = NativePath(CommonFolder + strProfileName + "\\Session");
                if (Directory.Exists(profileFolder))
                {
                    foreach (string file in Directory.GetFiles(profileFolder, "*", SearchOption.AllDirectories))
                    {
                        // The log itself, and its entry in LOGXML, which names it in its filename attribute.
                        bool entry = file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) && string.Equals(Path.GetFileName(GetAttributeValue("filename=\"", File.ReadAllText(file)).Replace('\\', '/')), name, StringComparison.OrdinalIgnoreCase);
                        if (entry || string.Equals(Path.GetFileName(file), name, StringComparison.OrdinalIgnoreCase))
                        {
                            File.Delete(file);
                            deleted = true;
                        }
                    }
                }
                return deleted;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the end of a log file for a report: at most nMaxBytes from the end, starting at a
        /// whole line (split on chDelimiter). nEncoding tells the encoding of a file without byte
        /// order mark: 1 ANSI, 2 UTF-16, 3 UTF-8.
        /// </summary>
        public string ReadLogFile(string strFilePath, char chDelimiter, int nMaxBytes, int nEncoding)
        {
            return ReadLogFile(strFilePath, chDelimiter, (long)nMaxBytes, nEncoding);
        }

        /// <summary>Reads the end of a log file; see the other overload.</summary>
        public string ReadLogFile(string strFilePath, char chDelimiter, long nMaxBytes, int nEncoding)
        {
            string path = NativePath(strFilePath);
            try
            {
                if (!File.Exists(path))
                {
                    return string.Empty;
                }
                byte[] bytes;
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    byte[] head = new byte[Math.Min(3, (int)stream.Length)];
                    stream.Read(head, 0, head.Length);
                    Encoding encoding = DetectEncoding(head, nEncoding);
                    long start = Math.Max(0, stream.Length - nMaxBytes);
                    if (encoding is UnicodeEncoding && start % 2 != 0)
                    {
                        start++;
                    }
                    stream.Seek(start, SeekOrigin.Begin);
                    bytes = new byte[stream.Length - start];
                    stream.Read(bytes, 0, bytes.Length);
                    string text = encoding.GetString(bytes).TrimStart('\uFEFF');
                    if (start > 0)
                    {
                        int firstBreak = text.IndexOf(chDelimiter);
                        text = firstBreak >= 0 ? text.Substring(firstBreak + 1) : text;
                    }
                    return text;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>Formats an exception with its type, message and stack for the trace.</summary>
        public string FormatExceptionData(Exception ex)
        {
            if (ex == null)
            {
                return string.Empty;
            }
            StringBuilder text = new StringBuilder();
            text.Append(ex.GetType().Name).Append(": ").Append(ex.Message);
            if (ex.InnerException != null)
            {
                text.Append(" Inner: ").Append(ex.InnerException.Message);
            }
            if (!string.IsNullOrEmpty(ex.StackTrace))
            {
                text.Append(Environment.NewLine).Append(ex.StackTrace);
            }
            return text.ToString();
        }

        /// <summary>Cuts a trace file of the profile folder to its last half when it is too large.</summary>
        public void TruncateLogTrace(string strFileName)
        {
            string folder = string.IsNullOrEmpty(m_ProfileName) ? CommonFolder : CommonFolder + m_ProfileName + "\\";
            TruncateFile(NativePath(JoinPath(folder, strFileName)));
            TruncateFile(NativePath(JoinPath(CommonFolder, strFileName)));
        }

        /// <summary>Cuts the remote management trace (IBCOMMON\Remote_Trace.txt) when it is too large.</summary>
        public void TruncateRemoteTrace()
        {
            TruncateFile(NativePath(CommonFolder + "Remote_Trace.txt"));
        }

        /// <summary>
        /// Records why an operation was stopped ("31": sign-out or exit) in the profile's
        /// "ABORT_REASON_" + operation key of the machine INI, where the notifications read it.
        /// </summary>
        public void WriteAbortReason(string strOperation, string strReason)
        {
            WriteUserProfile(CommonFolder, IBWINIDRIVEINI, ELMERAIDRIVE, "ABORT_REASON_" + strOperation, strReason);
        }

        /// <summary>
        /// The code of the last backup error of a user, from the first number of its last backup
        /// status file (IBCOMMON\user\LastBackupError.txt); 0 when there is none.
        /// </summary>
        public int GetBackupError(string strUserName)
        {
            string text = string.Empty;
            Read_File(UserFolder(strUserName), "LastBackupError.txt", ref text);
            string digits = new string((text ?? string.Empty).Trim().TakeWhile(char.IsDigit).ToArray());
            int code;
            return int.TryParse(digits, out code) ? code : 0;
        }

        /// <summary>
        /// Picks the line that best tells why a "net use" failed: a "System error" line first,
        /// then any line naming an error, then the first non-empty line.
        /// </summary>
        public string GetErrorByPriority(List<string> lstErrorLines)
        {
            if (lstErrorLines == null || lstErrorLines.Count == 0)
            {
                return string.Empty;
            }
            List<string> lines = lstErrorLines.Where(l => !string.IsNullOrEmpty(l) && l.Trim().Length > 0).Select(l => l.Trim()).ToList();
            string line = lines.FirstOrDefault(l => l.StartsWith("System error", StringComparison.OrdinalIgnoreCase))
                ?? lines.FirstOrDefault(l => l.IndexOf("error", StringComparison.OrdinalIgnoreCase) >= 0)
                ?? lines.FirstOrDefault();
            if (line != null && line.StartsWith("System error", StringComparison.OrdinalIgnoreCase))
            {
                int index = lines.IndexOf(line);
                if (index + 1 < lines.Count)
                {
                    line = line + " " + lines[index + 1];
                }
            }
            return line ?? string.Empty;
        }

        private string SessionLogPath(string strSessionFile)
        {
            if (strSessionFile.Contains(":") || strSessionFile.StartsWith("\\\\") || (strSessionFile.StartsWith("/") && Path.DirectorySeparatorChar == '/'))
            {
                return strSessionFile;
            }
            if (strSessionFile.StartsWith("\\"))
            {
                return CommonFolder + strSessionFile.Substring(1);
            }
            string user = CurrentUser(m_AppDataPath);
            return CommonFolder + (string.IsNullOrEmpty(user) ? ProfileName : user) + "\\Session\\Backup\\" + strSessionFile;
        }

        private static void AppendTrace(string filePath, string strMessage, Encoding encoding)
        {
            string line = "[" + DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "] " + strMessage + Environment.NewLine;
            string path = NativePath(filePath);
            try
            {
                lock (s_FileLock)
                {
                    EnsureFolderOf(path);
                    if (File.Exists(path) && new FileInfo(path).Length > MaxTraceSize)
                    {
                        TruncateFile(path);
                    }
                    File.AppendAllText(path, line, encoding);
                }
            }
            catch
            {
            }
        }

        private static void TruncateFile(string path)
        {
            try
            {
                if (!File.Exists(path) || new FileInfo(path).Length <= MaxTraceSize)
                {
                    return;
                }
                string text;
                Encoding encoding;
                using (StreamReader reader = new StreamReader(path, Encoding.Default, true))
                {
                    text = reader.ReadToEnd();
                    encoding = reader.CurrentEncoding;
                }
                string rest = text.Substring(text.Length / 2);
                int lineStart = rest.IndexOf('\n');
                File.WriteAllText(path, lineStart >= 0 ? rest.Substring(lineStart + 1) : rest, encoding);
            }
            catch
            {
            }
        }

        private static Encoding DetectEncoding(byte[] head, int nEncoding)
        {
            if (head.Length >= 2 && head[0] == 0xFF && head[1] == 0xFE)
            {
                return Encoding.Unicode;
            }
            if (head.Length >= 2 && head[0] == 0xFE && head[1] == 0xFF)
            {
                return Encoding.BigEndianUnicode;
            }
            if (head.Length >= 3 && head[0] == 0xEF && head[1] == 0xBB && head[2] == 0xBF)
            {
                return Encoding.UTF8;
            }
            switch (nEncoding)
            {
                case 2:
                    return Encoding.Unicode;
                case 3:
                    return Encoding.UTF8;
                default:
                    return Encoding.Default;
            }
        }
    }
}
