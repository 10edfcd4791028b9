/*
 * Drives RemoteManageReadWrite.exe under mono against a private copy of its binaries.
 * ResourceDictionary.txt is rewritten so that TCPPort points at a loopback listener on a free
 * port. Listen runs on a background thread and decodes each frame into the received queue, which
 * NextMessage searches by type name. Each test writes a temporary list with WriteTempList and runs
 * the helper with Run. It then reads the resulting backup set through Util and, where needed, the
 * message the helper sent. Dispose stops the listener and deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using IDComponent.Utility;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.RemoteManageReadWrite
{
    /// <summary>
    /// Runs the context-menu helper as Explorer does ("&lt;appId&gt;&lt;function&gt;&lt;tempSetName&gt;") from a folder
    /// of its own, which is also its data folder, with a TCP listener in the place of the service
    /// on a port of the test's own.
    /// </summary>
    public class RemoteManageTests : IDisposable
    {
        /// <summary>
        /// Used both as the account folder under IBCOMMON and as the UserName stored for the
        /// profile, so the sets the test writes and reads sit under this account.
        /// </summary>
        private const string Account = "john@example.com";
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        private readonly string items;
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint when the
        /// config is rewritten.
        /// </summary>
        private readonly TcpListener service = new TcpListener(IPAddress.Loopback, 0);
        private readonly BlockingCollection<JObject> received = new BlockingCollection<JObject>();
        private readonly Util util;

        public RemoteManageTests()
        {
            Directory.CreateDirectory(folder);
            service.Start();
            // Files that are not in the build output are skipped rather than failing the setup.
            foreach (string file in new[] { "RemoteManageReadWrite.exe", "RemoteManageReadWrite.exe.config", "IDComponent.dll", "IDComponent.dll.config", "UserControls.dll",
                "TreeViewControl.dll", "Newtonsoft.Json.dll", "DotNetZip.dll", "System.Resources.Extensions.dll", "System.Buffers.dll", "System.Memory.dll",
                "System.Numerics.Vectors.dll", "System.Runtime.CompilerServices.Unsafe.dll", "libkernel32.so" })
            {
                string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
                if (File.Exists(source))
                {
                    File.Copy(source, folder + file);
                }
            }
            string resources = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ResourceDictionary.txt"));
            // The multiline pattern replaces only the TCPPort line and keeps every other resource
            // entry as shipped. For example, a listener on port 50123 gives "TCPPort=50123".
            File.WriteAllText(folder + "ResourceDictionary.txt", Regex.Replace(resources, @"(?m)^TCPPort=.*$", "TCPPort=" + ((IPEndPoint)service.LocalEndpoint).Port));
            // The thread starts before any test runs the helper, so a connection is accepted as
            // soon as the helper opens one.
            new Thread(Listen) { IsBackground = true }.Start();

            util = new Util(folder, folder, Util.GetCurrentProfilename());
            // Written through WriteUserProfile, so it lands in the current profile's section of
            // IBDetails.ini, where the helper is expected to find the account.
            util.WriteUserProfile(folder + "IBCOMMON\\", "IBDetails.ini", "ElmeRa", "UserName", Account);
            items = folder + "items" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(items + "docs");
            File.WriteAllText(items + "docs" + Path.DirectorySeparatorChar + "a.txt", "a");
            File.WriteAllText(items + "b.txt", "b");
            File.WriteAllText(items + "other.txt", "o");
        }

        public void Dispose()
        {
            service.Stop();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Function1SavesTheTemporaryListAsTheDefaultSetOfTheProfile()
        {
            // For function 1 the list holds only paths; "11Temp" selects function 1 with the
            // temporary set Temp.
            WriteTempList("Temp", items + "docs", items + "b.txt");

            Run("11Temp");

            List<string> set = new List<string>();
            Assert.True(util.ReadBackupSetContent("Default BackupSet_" + Util.GetCurrentProfilename(), Account, ref set));
            Assert.Equal(new[] { items + "docs", items + "b.txt" }, set);
            // The temporary list is expected to be gone once the helper has saved it.
            Assert.False(File.Exists(folder + "IBCOMMON/" + Account + "/Temp.txt"));
        }

        [Fact]
        public void Function5MergesTheSelectionIntoTheSetAndTellsTheService()
        {
            string setName = "Default BackupSet_" + Util.GetCurrentProfilename();
            // The set starts out with a file inside docs and an unrelated file, other.txt.
            util.WriteBackupSetContent(setName, Account, new List<string> { items + "docs" + Path.DirectorySeparatorChar + "a.txt", items + "other.txt" }, 0, false, false);
            // For function 5 the first line names the target set without the profile suffix; the
            // remaining lines are the selection to merge.
            WriteTempList("Temp", "Default BackupSet", items + "docs", items + "b.txt");

            Run("15Temp");

            List<string> set = new List<string>();
            Assert.True(util.ReadBackupSetContent(setName, Account, ref set));
            // The folder takes the place of the file inside it; the new file is added.
            Assert.Equal(new[] { items + "other.txt", items + "docs", items + "b.txt" }, set);
            // The JSON message is expected to carry the full set name, including the profile
            // suffix, together with the account.
            JObject changed = NextMessage("BackupSetChangedFromContextMenu");
            Assert.Equal(setName, (string)changed["BackupSetName"]);
            Assert.Equal(Account, (string)changed["UserName"]);
        }

        [Fact]
        public void Function5KeepsASiblingFolderWhoseNameBeginsWithTheAddedFolder()
        {
            string setName = "Default BackupSet_" + Util.GetCurrentProfilename();
            Directory.CreateDirectory(items + "docs2");
            util.WriteBackupSetContent(setName, Account, new List<string> { items + "docs2", items + "other.txt" }, 0, false, false);
            WriteTempList("Temp", "Default BackupSet", items + "docs");

            Run("15Temp");

            List<string> set = new List<string>();
            Assert.True(util.ReadBackupSetContent(setName, Account, ref set));
            // docs2 begins with the text "docs" but is a different folder and stays. The expected
            // list shows that containment is judged by whole path components, not by string
            // prefix.
            Assert.Equal(new[] { items + "docs2", items + "other.txt", items + "docs" }, set);
        }

        private void WriteTempList(string name, params string[] lines)
        {
            Directory.CreateDirectory(folder + "IBCOMMON/" + Account);
            // Lines end in CRLF, including a trailing one. Encoding.UTF8 makes the file start with
            // a byte order mark.
            File.WriteAllText(folder + "IBCOMMON/" + Account + "/" + name + ".txt", string.Join("\r\n", lines) + "\r\n", Encoding.UTF8);
        }

        private void Run(string argument)
        {
            // The exe is run through mono, with its path quoted so that a temp folder containing
            // spaces still works.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + folder + "RemoteManageReadWrite.exe\" " + argument);
            start.UseShellExecute = false;
            using (Process process = Process.Start(start))
            {
                // Only the exit is awaited and the exit code is not checked, so failures show up
                // as missing or wrong set content.
                Assert.True(process.WaitForExit(60000));
            }
        }

        /// <summary>The next message of a type the helper sent to the service.</summary>
        private JObject NextMessage(string typeName)
        {
            JObject message;
            // Each wait of ten seconds counts from the last message taken, so skipping several
            // messages can stretch the total wait.
            while (received.TryTake(out message, TimeSpan.FromSeconds(10)))
            {
                // Json.NET type names have the form "namespace.Class, assembly"; the trailing
                // comma stops a match on a longer class name that begins with typeName.
                if (((string)message["$type"]).StartsWith("IDComponent.TCP." + typeName + ","))
                {
                    return message;
                }
            }
            throw new Xunit.Sdk.XunitException("No " + typeName + " reached the service.");
        }

        /// <summary>Reads the frames of the channel: a 4-byte length, then the message as JSON.</summary>
        private void Listen()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = service.AcceptTcpClient())
                    using (BinaryReader reader = new BinaryReader(client.GetStream()))
                    {
                        while (true)
                        {
                            // ReadInt32 takes the 4-byte length little-endian and blocks until
                            // data arrives. End of stream throws into the outer catch, which ends
                            // the thread rather than accepting another connection.
                            int length = reader.ReadInt32();
                            received.Add(JObject.Parse(Encoding.UTF8.GetString(reader.ReadBytes(length))));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The helper closed the connection or the test ended.
            }
        }
    }
}
