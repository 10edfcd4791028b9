/*
 * Starts the tray application inside the test process by calling its Program.Main through
 * reflection on a background STA thread with the "mininstall" argument. Before that, it starts the
 * service side of the TCP channel and queues every message it receives. The fixture replaces the
 * machine INI's UserName with the test account and restores the earlier value on Dispose. All
 * tests share one fixture, and so one tray and one queue, and each waits for registration itself
 * because test order is not fixed. Until polls every 100 ms for up to 20 seconds. OnTray runs code
 * on the tray's thread, because WinForms controls may only be used from the thread that created
 * them.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BackupTray;
using IDComponent;
using IDComponent.AppResource;
using IDComponent.Scheduler;
using IDComponent.TCP;
using IDComponent.Utility;
using Xunit;

namespace Tests.BackupTray
{
    /// <summary>
    /// The tray as Program.Main starts it when the service launches it ("mininstall": hidden), on
    /// its own UI thread, with an account signed in and the service's channel listening on
    /// 127.0.0.1.
    /// </summary>
    public class TrayFixture : IDisposable
    {
        public const string User = "tray.user@example.com";
        /// <summary>
        /// Bounds every poll in Until and the wait for the scheduled backup task.
        /// </summary>
        public static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

        /// <summary>
        /// Messages are only ever enqueued, so Arrived also matches messages that arrived during
        /// earlier tests.
        /// </summary>
        public readonly ConcurrentQueue<TCPMessage> AtServer = new ConcurrentQueue<TCPMessage>();
        public readonly Preferences Tray;
        private readonly MessageReceivedEventHandler m_Handler;
        private readonly Util m_Util;
        private readonly string m_PreviousUser = string.Empty;
        private readonly string m_Common;

        public TrayFixture()
        {
            ResourceDictionary.Resources.LoadResources(4);
            m_Util = new Util(Util.GetLocalPath(), AppDomain.CurrentDomain.BaseDirectory);
            m_Common = Util.GetLocalPath() + Util.IBCOMMON + "\\";
            // Kept in a field so Dispose can unsubscribe the same delegate.
            m_Handler = (sender, message) => AtServer.Enqueue(message);
            // Subscribing before Start means no message from the tray can arrive unseen.
            TCPIP.Instance.MessageReceived += m_Handler;
            TCPIP.Instance.Start();
            // The earlier UserName is saved before being overwritten, so Dispose can put it back.
            m_Util.ReadUserProfile(m_Common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", ref m_PreviousUser);
            m_Util.WriteUserProfile(m_Common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", User);
            // A tray process starts unconnected; the tests before this one may have left this process's channel open.
            TCPClientWrapper.Instance.StopListening();

            MethodInfo main = typeof(Preferences).Assembly.GetType("BackupTray.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            // Main runs the tray's message loop on this thread. WinForms needs STA, and
            // IsBackground keeps a loop that never ends from holding the test process open.
            Thread ui = new Thread(() => main.Invoke(null, new object[] { new[] { "mininstall" } }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            // Waits until the Preferences form shows up in Application.OpenForms, which is when
            // Main has built it.
            Tray = Until(() => Application.OpenForms.OfType<Preferences>().FirstOrDefault());
        }

        /// <summary>Runs f on the tray's UI thread.</summary>
        public T OnTray<T>(Func<T> f)
        {
            // Control.Invoke blocks until f has run on the tray's thread; its boxed result is cast
            // back to T.
            return (T)Tray.Invoke(f);
        }

        /// <summary>Waits until f gives a value other than its type's default.</summary>
        public static T Until<T>(Func<T> f)
        {
            DateTime end = DateTime.Now + Wait;
            while (DateTime.Now < end)
            {
                T value = f();
                // A bool false or a null counts as not ready, so Until(() => condition) waits for
                // true. For example, in the progress test the lambda returns null until the label
                // reads "40%".
                if (!Equals(value, default(T)))
                {
                    return value;
                }
                Thread.Sleep(100);
            }
            // Reaching the deadline fails the calling test with a TimeoutException.
            throw new TimeoutException();
        }

        /// <summary>Waits until the server has got a message of a type that matches.</summary>
        public void Arrived<T>(Func<T, bool> match) where T : TCPMessage
        {
            Until(() => AtServer.OfType<T>().Any(match));
        }

        public void Dispose()
        {
            TCPIP.Instance.MessageReceived -= m_Handler;
            // ExitThread ends the message loop on the tray's thread, which lets Main return.
            Tray.Invoke((MethodInvoker)Application.ExitThread);
            TCPClientWrapper.Instance.StopListening();
            m_Util.WriteUserProfile(m_Common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", m_PreviousUser);
        }
    }

    public class TrayTests : IClassFixture<TrayFixture>
    {
        private readonly TrayFixture tray;

        public TrayTests(TrayFixture fixture)
        {
            tray = fixture;
        }

        [Fact]
        public void TrayConnectsAndRegistersWithTheService()
        {
            // The tray registers as "TRAY" and then sends the user name the fixture wrote to the
            // INI.
            tray.Arrived<TCPCommand>(c => c.Command == Commands.Register && c.Contents == "TRAY");
            tray.Arrived<TCPCommand>(c => c.Command == Commands.UserName && c.Contents == TrayFixture.User);
        }

        [Fact]
        public void PreferencesCommandOfTheMainProgramOpensTheHiddenWindow()
        {
            tray.Arrived<TCPCommand>(c => c.Command == Commands.Register);
            // The window has to be hidden first, so that the assertion below shows the command
            // opened it.
            TrayFixture.Until(() => tray.OnTray(() => !tray.Tray.Visible));

            // A second client takes the main program's part: it registers as the main UI, then
            // sends the preferences request, in that order.
            TCPClient mainUI = new TCPClient();
            try
            {
                mainUI.SendMessage(new TCPCommand(Commands.MainUI, "MAINUI"));
                mainUI.SendMessage(new TCPCommand(Commands.VERIFYEMAIL, "WM_PREF"));

                Assert.True(TrayFixture.Until(() => tray.OnTray(() => tray.Tray.Visible)));
            }
            finally
            {
                // The client is closed even when the wait times out.
                mainUI.StopListening();
            }
        }

        [Fact]
        public void ProgressOfAScheduledBackupReachesTheProgressWindow()
        {
            tray.Arrived<TCPCommand>(c => c.Command == Commands.Register);
            // The progress window is the tray's private frmProgress, read so its percentage label
            // can be watched.
            frmbkpProgress progress = (frmbkpProgress)typeof(Preferences).GetField("frmProgress", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray.Tray);
            Label percent = (Label)typeof(frmbkpProgress).GetField("lblProgPerc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(progress);

            // The response is sent from the service side. Its totpers of 40 is expected to show as
            // "40%" on the label.
            TCPIP.Instance.SendMessage(new ProgressResponse("", "1::<item fname=\"a.txt\" size=\"2048\" cumsize=\"1024\" totrfsize=\"4096\" telapse=\"00:00:05\" tleft=\"00:00:10\" totpers=\"40\" trfrate=\"1 MB/s\" bckstart=\"0\" type=\"F\" username=\"" + TrayFixture.User + "\"/>", OpType.Backup, TrayFixture.User, ""));

            Assert.Equal("40%", TrayFixture.Until(() => tray.OnTray(() => percent.Text == "40%" ? percent.Text : null)));
            Assert.Equal(TrayFixture.User, progress.UserName);
        }

        [Fact]
        public void StopInTheTrayMenuEndsARunningScheduledBackup()
        {
            tray.Arrived<TCPCommand>(c => c.Command == Commands.Register);
            string local = Util.GetLocalPath();
            // The path ends in "/" because SchBackup takes it as a folder prefix and appends the
            // engine's file name.
            string exe = Path.Combine(Path.GetTempPath(), "trayengine_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(exe);
            // an engine that reports progress, then runs until "3" stands in its terminate file
            File.WriteAllText(exe + "Engine.exe", "#!/bin/sh\nfor a in \"$@\"; do case \"$a\" in --terminate-file=*) t=$(echo \"${a#--terminate-file=}\" | tr '\\\\' /);; esac; done\n"
                + "echo '<item fname=\"b.txt\" size=\"10\" totpers=\"70\" bckstart=\"0\" type=\"F\" username=\"" + TrayFixture.User + "\"/>'\nuntil grep -q 3 \"$t\" 2>/dev/null; do sleep 0.2; done\nexit 1\n");
            // The engine is a shell script, so it has to be made executable before the schedule
            // can start it.
            Process.Start("chmod", "+x " + exe + "Engine.exe").WaitForExit();
            string profile = Util.CurrentUser(local);
            SchBackup schedules = new SchBackup(local, exe);
            // An immediate schedule for the profile's default set, written under the test account.
            schedules.WriteSchData(new GlobalType.Scheduledval { BackupsetName = "Default BackupSet_" + profile, username = TrayFixture.User, ProfileUser = profile, ScheduledForDay = "Immediate" }, TrayFixture.User);
            // ExecuteSchBackup blocks until the engine exits, so it runs on a pool thread while
            // the tray is driven.
            Task<int> run = Task.Run(() => schedules.ExecuteSchBackup("Service", profile, "backup", 100, false));

            frmbkpProgress progress = (frmbkpProgress)typeof(Preferences).GetField("frmProgress", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray.Tray);
            Label percent = (Label)typeof(frmbkpProgress).GetField("lblProgPerc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(progress);
            // Reaching 70% shows the engine's progress line got through to the tray before Stop is
            // pressed.
            TrayFixture.Until(() => tray.OnTray(() => percent.Text == "70%"));
            ContextMenuStrip menu = (ContextMenuStrip)typeof(Preferences).GetField("mnuTray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray.Tray);
            ToolStripMenuItem stop = (ToolStripMenuItem)typeof(Preferences).GetField("mnuStopSchBackup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray.Tray);
            // The menu is opened so the item has its live enabled state. That state is recorded
            // before the click and returned as the assertion's value.
            Assert.True(tray.OnTray(() =>
            {
                menu.Show(0, 0);
                bool enabled = stop.Enabled;
                stop.PerformClick();
                menu.Close();
                return enabled;
            }));

            Assert.True(run.Wait(TrayFixture.Wait));
            // 1 is the exit status the script returns once it finds the terminate value.
            Assert.Equal(1, run.Result);
        }
    }
}
