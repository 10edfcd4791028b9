/*
 * Starts the service once in this process by calling its protected OnStart through reflection and
 * stops it through OnStop. A collection definition shares that single instance with EngineJobTests
 * and turns off parallel runs. The tests act as the tray, the schedule writer, the log viewer, the
 * Server tab and the disk image page. Each one speaks TCP to the service or writes files into its
 * data folder, then waits for an answer or polls for the effect with a timeout.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using IDComponent.Scheduler;
using IDComponent.TCP;
using IDComponent.Utility;
using Xunit;

namespace Tests.BrimeRel
{
    /// <summary>
    /// The service (IDBgLauncher) started once in this process through its own OnStart, with the
    /// data folder the service uses (CommonApplicationData\ElmeRa), and stopped through OnStop.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public readonly ServiceBase Service;
        public readonly string LocalPath = Util.GetLocalPath();

        public ServiceFixture()
        {
            // Passing true makes Type.GetType throw when the assembly or type cannot be found, so
            // the fixture fails at once instead of returning a null type.
            Type launcher = Type.GetType("BrimeRel.IDBgLauncher, BrimeRel", true);
            // Passing true to Activator.CreateInstance lets it call a non-public parameterless
            // constructor.
            Service = (ServiceBase)Activator.CreateInstance(launcher, true);
            // OnStart is protected, so reflection calls it here with an empty argument array, the
            // same shape the service control manager would pass.
            launcher.GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Service, new object[] { new string[0] });
        }

        public void Dispose()
        {
            // Runs when xUnit disposes the collection fixture, after every test in the collection
            // has finished.
            Service.GetType().GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Service, null);
        }
    }

    /// <summary>
    /// xUnit creates one ServiceFixture for all classes that carry this collection name and runs
    /// those classes one after another.
    /// </summary>
    [CollectionDefinition("BrimeRel service", DisableParallelization = true)]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }

    [Collection("BrimeRel service")]
    public class ServiceTests
    {
        private readonly ServiceFixture service;

        public ServiceTests(ServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>
        /// Acts as the tray. Registration is sent when the connection opens, then a ping is sent up
        /// to ten times, waiting one second each time, about ten seconds at most. Each ping carries
        /// a different text, "09:30:00" to "09:30:09". The answer must start with the shared
        /// prefix, which shows that the service echoes the ping's content.
        /// </summary>
        [Fact]
        public void TrayRegistersAndItsPingIsAnswered()
        {
            TCPClient tray = new TCPClient();
            BlockingCollection<TCPCommand> received = new BlockingCollection<TCPCommand>();
            tray.MessageReceived += (sender, message) =>
            {
                if (message is TCPCommand)
                {
                    received.Add((TCPCommand)message);
                }
            };
            // Registration is tied to clientConnected, so it goes out as soon as the connection is
            // open.
            tray.clientConnected += (sender, e) => tray.SendMessage(new TCPCommand(Commands.Register, "TRAY"));

            TCPCommand answer = null;
            for (int attempt = 0; attempt < 10 && answer == null; attempt++)
            {
                tray.SendMessage(new TCPCommand(Commands.Ping, "09:30:0" + attempt));
                received.TryTake(out answer, 1000);
            }
            tray.StopListening();

            Assert.NotNull(answer);
            Assert.Equal(Commands.VersionInfoDetailsBackground, answer.Command);
            Assert.StartsWith("09:30:0", answer.Contents);
        }

        [Fact]
        public void ScheduledBackupDueNowIsStartedByTheServicePass()
        {
            string user = "sch" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            string profile = "ScheduleTest";
            new Util(service.LocalPath, null, profile).WriteProfileNames();
            SchBackup schedules = new SchBackup(service.LocalPath, service.LocalPath);
            GlobalType.Scheduledval due = new GlobalType.Scheduledval
            {
                recordno = new SchUtil(service.LocalPath).GetNewSchRecordNo(Util.IBCOMMON).ToString(),
                BackupsetName = "Default BackupSet_" + profile,
                username = user,
                ProfileUser = profile,
                ScheduledForDay = "Immediate",
                Nexttransfer = DateTime.Now.ToString(SchUtil.TimeFormat, CultureInfo.InvariantCulture)
            };
            Assert.True(schedules.WriteSchData(due, user));

            // The engine's args file is written by EVSOperations just before it starts the engine.
            string argsFile = Path.Combine(Path.Combine(service.LocalPath, Util.CurrentUser(service.LocalPath) + "\\IDTEMP"), "Backup_Args.txt");
            Stopwatch waited = Stopwatch.StartNew();
            // Polls once a second. The file may already exist from an earlier job, so the test
            // waits until it contains this user's name.
            while (!(File.Exists(argsFile) && File.ReadAllText(argsFile).Contains("user=" + user)) && waited.Elapsed < TimeSpan.FromSeconds(120))
            {
                Thread.Sleep(1000);
            }

            Assert.Contains("user=" + user, File.ReadAllText(argsFile));
            // Checks that the due entry was taken out of the list when the backup started.
            Assert.DoesNotContain(new SchUtil(service.LocalPath).GetSchListItems(Util.IBCOMMON), item => item.Contains(user));
        }

        [Fact]
        public void LogListForTheWebConsoleStaysXmlWhenARestoreFolderHasAnAmpersand()
        {
            string profile = "LogViewTest";
            new Util(service.LocalPath, null, profile).WriteProfileNames();
            string logs = Path.Combine(service.LocalPath, Util.IBCOMMON, profile, "Session", "LOGXML");
            Directory.CreateDirectory(logs);
            // One operation log as the engine leaves it after a restore into "C:\Tom & Jerry".
            XmlDocument log = new XmlDocument();
            XmlElement root = log.CreateElement("log");
            string[] attributes = { "optype", "Restore", "datetime", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture), "duration", "00:00:01",
                "status", "1", "files", "1", "bkpfiles", "1", "type", "Online", "size", "5", "alert", "0", "mpc", "PC1", "lpath", "C:\\Tom & Jerry",
                "filename", "C:\\Logs\\Tom & Jerry.txt", "username", "logs@example.com" };
            // The array holds name and value pairs, so the loop steps by two: element i is the
            // attribute name and element i + 1 is its value.
            for (int i = 0; i < attributes.Length; i += 2)
            {
                root.SetAttribute(attributes[i], attributes[i + 1]);
            }
            log.AppendChild(root);
            log.Save(Path.Combine(logs, "restore.xml"));

            // The type is found through reflection and built with the local path passed as both
            // constructor arguments.
            object logView = Activator.CreateInstance(Type.GetType("BrimeRel.RemoteManage.LogviewProcess, BrimeRel", true), service.LocalPath, service.LocalPath);
            string items = (string)logView.GetType().GetMethod("ReadLatestLogs").Invoke(logView, new object[] { "logs@example.com", 30 });

            XmlDocument list = new XmlDocument();
            // The returned items are wrapped in one root element, because a string of several
            // sibling elements is not a whole XML document on its own.
            list.LoadXml("<items>" + items + "</items>");
            XmlElement item = (XmlElement)list.DocumentElement.SelectSingleNode("item");
            Assert.Equal("C:\\Tom & Jerry", item.GetAttribute("lpath"));
            // The list item carries only the file name, without the folder part that the log kept.
            Assert.Equal("Tom & Jerry.txt", item.GetAttribute("filename"));
        }

        [Fact]
        public void VMwareSignInIsAnsweredByTheServiceAloneWithTheConnectionFailure()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string closedPort = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            BlockingCollection<TCPMessage> atTray = new BlockingCollection<TCPMessage>();
            TCPClient tray = new TCPClient();
            tray.MessageReceived += (sender, message) => atTray.Add(message);
            // This tray client pings first and waits up to ten seconds for the reply, so it is
            // connected before the sign-in request goes out.
            tray.SendMessage(new TCPCommand(Commands.Ping, "vmware"));
            TCPMessage pong;
            Assert.True(atTray.TryTake(out pong, 10000));

            AdvanceBackupResponse answer = Ask(new VMwareLoginCommand("127.0.0.1", closedPort, "root", "secret", Util.VMwareHostType.Esx));
            // The one-second pause gives the service time to forward the request to the tray, if
            // it did so, before the tray stops listening.
            Thread.Sleep(1000);
            tray.StopListening();

            Assert.False(answer.IsSuccess);
            Assert.NotEmpty(answer.ErrorMessage);
            // The sign-in request must not show up at the tray, which shows that the service
            // answered it without passing it on.
            Assert.DoesNotContain(atTray, message => message is VMwareLoginCommand);
        }

        [Fact]
        public void Microsoft365SignInIsAnsweredWithTheMailboxesOfTheStore()
        {
            // A temporary folder of one folder per mailbox, placed under the server's host name,
            // and found through EWS_MAILBOX_ROOT.
            string store = Path.Combine(Path.GetTempPath(), "ews-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(store, "outlook.office365.com", "bob@contoso.test"));
            Directory.CreateDirectory(Path.Combine(store, "outlook.office365.com", "alice@contoso.test"));
            Environment.SetEnvironmentVariable("EWS_MAILBOX_ROOT", store);
            // The sign-in page leaves the administrator and the tenant there for the service.
            File.WriteAllText(Path.Combine(Path.Combine(service.LocalPath, Util.IBCOMMON), "user.txt"), "alice@contoso.test");
            File.WriteAllText(Path.Combine(Path.Combine(service.LocalPath, Util.IBCOMMON), "tenant.txt"), "contoso");
            try
            {
                AdvanceBackupResponse answer = Ask(new Office365LoginCommand(string.Empty, string.Empty, string.Empty));

                Assert.Equal(AdvanceCommands.Office365Login, answer.CommandType);
                // The expected order is alice before bob, while the folders were made bob first,
                // so the answer's order does not follow creation order.
                Assert.Equal(new[] { "alice@contoso.test", "bob@contoso.test" }, (List<string>)answer.Response);
            }
            finally
            {
                // The finally block clears the variable and removes the folder even if an assert
                // fails.
                Environment.SetEnvironmentVariable("EWS_MAILBOX_ROOT", null);
                Directory.Delete(store, true);
            }
        }

        /// <summary>
        /// Runs each of the two passes through reflection. The first logged-in profile belongs to
        /// an account whose own ini has ACCTYPE set to ibwin. A trace line about the second
        /// profile's user shows that the pass moved on past the first profile.
        /// </summary>
        [Theory]
        [InlineData("StartWebManagement")]
        [InlineData("CheckForNotifyIPChange")]
        public void WebManagementGoesOnToTheProfilesAfterOneOfAnOldAccount(string pass)
        {
            string common = service.LocalPath + Util.IBCOMMON + "\\";
            string oldUser = "old" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string user = "rm" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Directory.CreateDirectory(Path.Combine(service.LocalPath, Util.IBCOMMON, oldUser));
            // The old account gets its own folder with an ACCTYPE entry, apart from the common
            // IBDetails.ini entries written below.
            new Util(service.LocalPath, null).WriteUserProfile(common + oldUser + "\\", "IBServer.ini", "ElmeRa", "ACCTYPE", "ibwin");
            foreach (string[] login in new[] { new[] { "OldAccountTest", oldUser }, new[] { "NextProfileTest", user } })
            {
                // Both profiles are written with a user name and Loggedin set to 1, in the order
                // old account first, then next profile.
                new Util(service.LocalPath, null, login[0]).WriteUserProfile(common, "IBDetails.ini", "ElmeRa", "UserName", login[1]);
                new Util(service.LocalPath, null, login[0]).WriteUserProfile(common, "IBDetails.ini", "ElmeRa", "Loggedin", "1");
            }

            // Cloud management sets the channels' protocol for the whole process: plain http, as the channel tests here expect.
            new Util(service.LocalPath, null).WriteUserProfile(common, "IBDetails.ini", "ElmeRa", "EnableHttps", "0");
            // Cloud management takes its folder from the entry assembly, which the test host lacks
            // (as in ConnectedChannelsTests: the helper returns at once without arguments).
            if (Assembly.GetEntryAssembly() == null)
            {
                // ExecuteAssembly runs the executable inside this AppDomain, which sets the entry
                // assembly that the code path above asks for.
                AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RemoteManageReadWrite.exe"));
            }
            // The static Instance property is read with a null target.
            object cloud = Type.GetType("BrimeRel.RemoteManage.CloudManagement, BrimeRel", true).GetProperty("Instance").GetValue(null);
            MethodInfo method = cloud.GetType().GetMethod(pass, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // Passes one null argument when the pass method takes a parameter, and no arguments
            // when it takes none.
            method.Invoke(cloud, method.GetParameters().Length == 0 ? null : new object[] { null });

            // The next profile's account has no notify server stored, so its channels stop at their parameters.
            Assert.Contains("Notify server for " + user + " is empty", File.ReadAllText(Path.Combine(service.LocalPath, Util.IBCOMMON, "TraceFile.txt"), Encoding.Unicode));
        }

        /// <summary>Sends a request of the Server tab as its screen does and waits for the service's answer.</summary>
        private static AdvanceBackupResponse Ask(TCPMessage request)
        {
            // The handler is attached before the request is sent. TryTake waits up to 60 seconds,
            // and on a timeout the assert message names the request type. The first answer taken
            // is the one returned.
            BlockingCollection<AdvanceBackupResponse> answers = new BlockingCollection<AdvanceBackupResponse>();
            TCPClient screen = new TCPClient();
            screen.MessageReceived += (sender, message) =>
            {
                if (message is AdvanceBackupResponse)
                {
                    answers.Add((AdvanceBackupResponse)message);
                }
            };
            screen.SendMessage(request);
            AdvanceBackupResponse answer;
            Assert.True(answers.TryTake(out answer, 60000), "no answer to " + request.GetType().Name);
            screen.StopListening();
            return answer;
        }

        [Fact]
        public void DiskImageCommandFileIsRunAndItsStatusWritten()
        {
            string ran = Path.Combine(Path.GetTempPath(), "adm_" + Guid.NewGuid().ToString("N") + ".txt");
            string common = service.LocalPath + Util.IBCOMMON + "\\";
            Util util = new Util(service.LocalPath, null);
            // The old status file is deleted first, so the poll cannot pick up a status left by an
            // earlier run; File.Delete does not throw when the file is missing.
            File.Delete(Path.Combine(Path.Combine(service.LocalPath, Util.IBCOMMON), "admstatus_diskimg.txt"));

            // Program, arguments and terminate file, a line each, as the disk image page writes them;
            // the monitor takes the program's name from after the last backslash of its path.
            util.WriteFile(common, "admadv_diskimg.txt", "/usr/bin\\touch" + Environment.NewLine + ran + Environment.NewLine + "sch_term_diskimg.txt", Encoding.Unicode);

            string status = string.Empty;
            Stopwatch waited = Stopwatch.StartNew();
            // The loop ends once Read_File reports that it read the status, or once 60 seconds
            // have passed.
            while (!util.Read_File(common, "admstatus_diskimg.txt", ref status) && waited.Elapsed < TimeSpan.FromSeconds(60))
            {
                Thread.Sleep(500);
            }

            Assert.Equal("1", status);
            Assert.True(File.Exists(ran));
        }
    }
}
