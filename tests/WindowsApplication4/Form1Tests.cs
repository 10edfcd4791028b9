/*
 * Runs WindowsApplication4.exe under mono in a private folder with the files it needs copied
 * beside it. ExchangeShell.txt describes one server, its databases and two mailboxes. Each test
 * then checks the ExchTreeInfo.ini written for one mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.WindowsApplication4
{
    /// <summary>
    /// Starts the helper as 004's Exchange controls do, from a folder of its own with the
    /// organisation the PowerShell stand-in serves, and reads the ExchTreeInfo.ini it leaves.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public Form1Tests()
        {
            Directory.CreateDirectory(folder);
            // Each file must already be in the test's output folder; File.Copy throws if one is
            // missing.
            foreach (string file in new[] { "WindowsApplication4.exe", "WindowsApplication4.exe.config", "System.Management.Automation.dll", "libkernel32.so" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(folder, file));
            }
            // Lines are tab-separated: a record kind, then Name=value fields that tie mailboxes to
            // databases and databases to the server.
            File.WriteAllText(Path.Combine(folder, "ExchangeShell.txt"),
                "MailboxServer\tName=EXCH01\n" +
                "MailboxDatabase\tName=DB One\tServer=EXCH01\tRecovery=False\n" +
                "MailboxDatabase\tName=RDB\tServer=EXCH01\tRecovery=True\n" +
                "PublicFolderDatabase\tName=PF\tServer=EXCH01\tRecovery=False\n" +
                "Mailbox\tName=Ann\tDatabase=DB One\tOrganizationalUnit=corp.example/Users\n" +
                "Mailbox\tName=Bob\tDatabase=DB One\tOrganizationalUnit=corp.example/Sales\n");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string Run(string mode)
        {
            // The exe path is quoted because the folder path could contain spaces, and the mode is
            // the only other argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "WindowsApplication4.exe") + "\" " + mode);
            start.UseShellExecute = false;
            using (Process process = Process.Start(start))
            {
                // Fails if the program runs longer than a minute; the INI is read only after the
                // process has exited.
                Assert.True(process.WaitForExit(60000));
            }
            return File.ReadAllText(Path.Combine(folder, "ExchTreeInfo.ini"));
        }

        [Fact]
        public void Mode0ListsTheServerAndItsDatabasesLeavingOutRecoveryOnes()
        {
            string ini = Run("0");
            Assert.Contains("EXCHServer=EXCH01\r\n", ini);
            Assert.Contains("EXCHANGE=1\r\n", ini);
            // Each database name is followed by a backspace, and the public folder database comes
            // first.
            Assert.Contains("EXCHDatabaseNames=PF\bDB One\b\r\n", ini);
        }

        [Fact]
        public void Mode4ListsTheMailboxesOfEachDatabase()
        {
            string ini = Run("4");
            // The server gets its own section, where each database lists its mailboxes as
            // organisational unit plus name, each followed by a backspace.
            Assert.Contains("[EXCH01]\r\nDB One=corp.example/Users/Ann\bcorp.example/Sales/Bob\b\r\nExchdatabase=\bDB One\r\n", ini);
            Assert.Contains("EXCH01=PF\bDB One\b\r\n", ini);
        }
    }
}
