/*
 * Works with a local Oracle installation through its command-line tools rather than through a
 * database driver. oraclass finds the Oracle home in the registry or in ORACLE_HOME. RunTool then
 * starts SQL*Plus or RMAN, writes a script to its standard input and returns the captured output,
 * judging errors from the exit code and from ORA- or RMAN- messages. DatabaseStatus parses that
 * output, while the recovery methods only collect the error. OracleLogin returns an oraclass bound
 * to the instance typed in, and OracleIncomplete formats the recovery point to fit the TO_DATE
 * mask.
 */
namespace OracleLib
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Microsoft.Win32;

    /// <summary>Oracle release found on this machine.</summary>
    public enum OracleVersion
    {
        NotDetected,
        Oracle10g,
        Oracle11g,
        Oracle12c
    }

    /// <summary>
    /// Oracle database work through the Oracle home's own tools: SQL*Plus for the database
    /// status and RMAN for restore and recovery. Each tool runs with a script file and its
    /// output is read back; without an Oracle home the calls report that as their error.
    /// </summary>
    public class oraclass
    {
        /// <summary>Instance (ORACLE_SID) the tools connect to; the default instance when empty.</summary>
        public string Sid { get; set; }

        /// <summary>The release of the first Oracle home in the registry.</summary>
        public OracleVersion GetOracleVersion()
        {
            string home = GetOraclehomepath();
            if (string.IsNullOrEmpty(home))
            {
                return OracleVersion.NotDetected;
            }
            // Checked newest first: a path holding "12." gives Oracle12c and one holding "11."
            // gives Oracle11g. A home whose path holds none of the three falls through to
            // Oracle12c.
            string name = home.ToLowerInvariant();
            if (name.Contains("12."))
            {
                return OracleVersion.Oracle12c;
            }
            if (name.Contains("11."))
            {
                return OracleVersion.Oracle11g;
            }
            return name.Contains("10.") ? OracleVersion.Oracle10g : OracleVersion.Oracle12c;
        }

        /// <summary>ORACLE_HOME of the first Oracle home key, or "".</summary>
        public string GetOraclehomepath()
        {
            try
            {
                // Subkeys are tried in the order the registry returns them, and the first one with
                // a non-empty ORACLE_HOME wins.
                using (RegistryKey oracle = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ORACLE"))
                {
                    if (oracle == null)
                    {
                        // With no Oracle key, with no subkey holding a home, or when the registry
                        // read throws, the ORACLE_HOME variable is used, and an empty string when
                        // that is unset too.
                        return Environment.GetEnvironmentVariable("ORACLE_HOME") ?? string.Empty;
                    }
                    foreach (string name in oracle.GetSubKeyNames())
                    {
                        using (RegistryKey home = oracle.OpenSubKey(name))
                        {
                            string path = home == null ? null : home.GetValue("ORACLE_HOME") as string;
                            if (!string.IsNullOrEmpty(path))
                            {
                                return path;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // no registry here
            }
            return Environment.GetEnvironmentVariable("ORACLE_HOME") ?? string.Empty;
        }

        /// <summary>Name, id, size and open mode of the database.</summary>
        public void DatabaseStatus(string sUser, string sPassword, string sHost, ref string sDbName, ref string sDbId, ref string sDbSize, ref string sMode, ref string sSize, ref string sError)
        {
            // -S silences the banner, and SET HEADING OFF FEEDBACK OFF PAGESIZE 0 leaves only bare
            // rows: the name|dbid|open_mode line followed by the summed size in bytes.
            string output = RunTool("sqlplus", "-S " + Connect(sUser, sPassword, sHost) + " AS SYSDBA",
                "SET HEADING OFF FEEDBACK OFF PAGESIZE 0\nSELECT name || '|' || dbid || '|' || open_mode FROM v$database;\nSELECT ROUND(SUM(bytes)) FROM dba_data_files;\nEXIT\n", ref sError);
            // Blank lines are dropped. For example, output "ORCL|1234567890|READ WRITE" then
            // "524288000" sets sDbName to ORCL, sDbId to 1234567890, sMode to READ WRITE, and both
            // sDbSize and sSize to 524288000.
            string[] lines = output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // A first line without '|' means the query row did not come back, as after a login
            // error; the ref outputs then keep their values.
            if (lines.Length > 0 && lines[0].Contains("|"))
            {
                string[] parts = lines[0].Trim().Split('|');
                sDbName = parts[0];
                sDbId = parts.Length > 1 ? parts[1] : string.Empty;
                sMode = parts.Length > 2 ? parts[2] : string.Empty;
                sDbSize = lines.Length > 1 ? lines[1].Trim() : string.Empty;
                sSize = sDbSize;
            }
            else if (string.IsNullOrEmpty(sError))
            {
                sError = output.Trim();
            }
        }

        /// <summary>Database, id, backup time and session of the RMAN backup in the folder.</summary>
        public void OracleRestoreDetails(string sUser, string sPassword, string sHost, string sBackupDir, ref string sDbName, ref string sDbId, ref string sMode, ref string sDate, ref string sTime, ref string sSessionKey, ref string sBusHandle)
        {
            string details = Path.Combine(sBackupDir, "IBOracleBackup.txt");
            if (!File.Exists(details))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(details))
            {
                // Splitting at the first '=' only lets a value itself contain '='; lines without
                // '=' are skipped, and a missing file leaves every ref output unchanged.
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair.Length < 2)
                {
                    continue;
                }
                // Keys match case-insensitively after trimming, unknown keys are ignored, and a
                // repeated key keeps its last value.
                switch (pair[0].Trim().ToLowerInvariant())
                {
                    case "dbname": sDbName = pair[1].Trim(); break;
                    case "dbid": sDbId = pair[1].Trim(); break;
                    case "mode": sMode = pair[1].Trim(); break;
                    case "date": sDate = pair[1].Trim(); break;
                    case "time": sTime = pair[1].Trim(); break;
                    case "sessionkey": sSessionKey = pair[1].Trim(); break;
                    case "handle": sBusHandle = pair[1].Trim(); break;
                }
            }
        }

        /// <summary>Restores the database from the backup folder and recovers it fully.</summary>
        public void Database_Complete_Recovery(string sLocalPath, string sUser, string sPassword, string sDbName, string sBackupPath, ref string sError)
        {
            // No host is given, so RMAN connects to the local instance that Sid selects. The
            // database is shut down and mounted before RESTORE, CATALOG registers the pieces in
            // sBackupPath so RESTORE can find them, and the database is opened only after RECOVER.
            RunTool("rman", "target " + Connect(sUser, sPassword, string.Empty),
                "SHUTDOWN IMMEDIATE;\nSTARTUP MOUNT;\nCATALOG START WITH '" + sBackupPath + "' NOPROMPT;\nRESTORE DATABASE;\nRECOVER DATABASE;\nALTER DATABASE OPEN;\nEXIT;\n", ref sError);
        }

        /// <summary>Restores the database and recovers it up to the date and time (bOpen: open with RESETLOGS).</summary>
        public void Database_InComplete_Recovery(string sLocalPath, string sUser, string sPassword, string sDbName, string sBackupPath, string sDate, string sTime, bool bOpen, ref string sError)
        {
            // Expects sDate and sTime in the shapes OracleIncomplete returns; another layout makes
            // the TO_DATE conversion fail inside RMAN.
            string until = "TO_DATE('" + sDate + " " + sTime + "','MM/DD/YYYY HH24:MI:SS')";
            // SET UNTIL TIME shares one RUN block with RESTORE and RECOVER, so both stop at that
            // point. Without bOpen the database stays mounted; with bOpen it is opened with
            // RESETLOGS, which Oracle requires after a point-in-time recovery.
            RunTool("rman", "target " + Connect(sUser, sPassword, string.Empty),
                "SHUTDOWN IMMEDIATE;\nSTARTUP MOUNT;\nCATALOG START WITH '" + sBackupPath + "' NOPROMPT;\nRUN { SET UNTIL TIME \"" + until + "\"; RESTORE DATABASE; RECOVER DATABASE; }\n"
                + (bOpen ? "ALTER DATABASE OPEN RESETLOGS;\n" : string.Empty) + "EXIT;\n", ref sError);
        }

        private static string Connect(string sUser, string sPassword, string sHost)
        {
            // For example ("sys", "p", "db1") gives "sys/p@db1"; an empty host leaves off the "@"
            // part, giving a local connection.
            return sUser + "/" + sPassword + (string.IsNullOrEmpty(sHost) ? string.Empty : "@" + sHost);
        }

        private string RunTool(string sTool, string sArguments, string sScript, ref string sError)
        {
            string home = GetOraclehomepath();
            // With no Oracle home found, the bare tool name is started and must be found on the
            // PATH.
            string tool = string.IsNullOrEmpty(home) ? sTool : Path.Combine(Path.Combine(home, "bin"), sTool);
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(tool, sArguments) { UseShellExecute = false, CreateNoWindow = true, RedirectStandardInput = true, RedirectStandardOutput = true };
                if (!string.IsNullOrEmpty(Sid))
                {
                    // ORACLE_SID is set only in the child's environment, so each oraclass can
                    // point its tools at its own instance.
                    info.EnvironmentVariables["ORACLE_SID"] = Sid;
                }
                using (Process process = Process.Start(info))
                {
                    // Standard input is closed after the script, so the tool reaches end of input.
                    process.StandardInput.Write(sScript);
                    process.StandardInput.Close();
                    // All output is read before WaitForExit, because waiting first could block
                    // both processes once the output pipe fills.
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    // A nonzero exit code or an ORA- or RMAN- message in the output sets the
                    // error; the output is returned in both cases.
                    if (process.ExitCode != 0 || output.Contains("ORA-") || output.Contains("RMAN-"))
                    {
                        sError = output.Trim();
                    }
                    return output;
                }
            }
            catch (Exception ex)
            {
                // A failure to start, such as a missing executable, yields this message and empty
                // output.
                sError = "Oracle tool " + sTool + " could not be started: " + ex.Message;
                return string.Empty;
            }
        }
    }

    /// <summary>Asks for the Oracle sign-in: user, password, host string and instance.</summary>
    public class OracleLogin : Form
    {
        private readonly TextBox m_User = new TextBox();
        private readonly TextBox m_Password = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox m_Host = new TextBox();
        private readonly TextBox m_Instance = new TextBox();

        public OracleLogin()
        {
            Text = "Oracle Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 170);
            // Rows are 30 pixels apart, starting at y 10.
            AddRow("User name", m_User, 10);
            AddRow("Password", m_Password, 40);
            AddRow("Host string", m_Host, 70);
            AddRow("Instance", m_Instance, 100);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 135) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 135) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string UserName { get { return m_User.Text.Trim(); } }
        /// <summary>
        /// Returned untrimmed, unlike the other fields, so leading or trailing spaces stay part of
        /// the password.
        /// </summary>
        public string Password { get { return m_Password.Text; } }
        public string HostString { get { return m_Host.Text.Trim(); } }
        /// <summary>The Oracle instance to work with, for the SID typed in.</summary>
        public oraclass OracleInstance { get { return new oraclass { Sid = m_Instance.Text.Trim() }; } }

        /// <summary>
        /// Each label sits 3 pixels below its box to line up with the text; inputs start at x 110
        /// and are 200 wide, ending at x 310 inside the 320-pixel client area.
        /// </summary>
        private void AddRow(string sLabel, Control input, int nTop)
        {
            Controls.Add(new Label { Text = sLabel, Location = new Point(10, nTop + 3), AutoSize = true });
            input.Location = new Point(110, nTop);
            input.Width = 200;
            Controls.Add(input);
        }
    }

    /// <summary>Asks for the point in time of an incomplete recovery.</summary>
    public class OracleIncomplete : Form
    {
        private readonly DateTimePicker m_Date = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "MM/dd/yyyy" };
        private readonly DateTimePicker m_Time = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "HH:mm:ss", ShowUpDown = true };

        public OracleIncomplete()
        {
            Text = "Incomplete Recovery";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 110);
            m_Date.Location = new Point(10, 10);
            m_Time.Location = new Point(10, 40);
            Controls.Add(m_Date);
            Controls.Add(m_Time);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(90, 75) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(175, 75) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Invariant culture keeps '/' and ':' as separators on any locale, as the MM/DD/YYYY
        /// HH24:MI:SS mask needs. The date comes only from the first picker and the time only from
        /// the second.
        /// </summary>
        public string SelectedDate { get { return m_Date.Value.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture); } }
        public string SelectedTime { get { return m_Time.Value.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture); } }
    }
}
