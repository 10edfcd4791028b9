using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BackupTray;
using IDComponent;
using IDComponent.AppResource;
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
        public static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);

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
            m_Handler = (sender, message) => AtServer.Enqueue(message);
            TCPIP.Instance.MessageReceived += m_Handler;
            TCPIP.Instance.Start();
            m_Util.ReadUserProfile(m_Common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", ref m_PreviousUser);
            m_Util.WriteUserProfile(m_Common, Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "UserName", User);

            MethodInfo main = typeof(Preferences).Assembly.GetType("BackupTray.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            Thread ui = new Thread(() => main.Invoke(null, new object[] { new[] { "mininstall" } }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Tray = Until(() => Application.OpenForms.OfType<Preferences>().FirstOrDefault());
        }

        /// <summary>Runs f on the tray's UI thread.</summary>
        public T OnTray<T>(Func<T> f)
        {
            return (T)Tray.Invoke(f);
        }

        /// <summary>Waits until f gives a value other than its type's default.</summary>
        public static T Until<T>(Func<T> f)
        {
            DateTime end = DateTime.Now + Wait;
            while (DateTime.Now < end)
            {
                T value = f();
                if (!Equals(value, default(T)))
                {
                    return value;
                }
                Thread.Sleep(100);
            }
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
            tray.Arrived<TCPCommand>(c => c.Command == Commands.Register && c.Contents == "TRAY");
            tray.Arrived<TCPCommand>(c => c.Command == Commands.UserName && c.Contents == TrayFixture.User);
        }

        [Fact]
        public void PreferencesCommandOfTheMainProgramOpensTheHiddenWindow()
        {
            tray.Arrived<TCPCommand>(c => c.Command == Commands.Register);
            TrayFixture.Until(() => tray.OnTray(() => !tray.Tray.Visible));

            TCPClient mainUI = new TCPClient();
            try
            {
                mainUI.SendMessage(new TCPCommand(Commands.MainUI, "MAINUI"));
                mainUI.SendMessage(new TCPCommand(Commands.VERIFYEMAIL, "WM_PREF"));

                Assert.True(TrayFixture.Until(() => tray.OnTray(() => tray.Tray.Visible)));
            }
            finally
            {
                mainUI.StopListening();
            }
        }

        [Fact]
        public void ProgressOfAScheduledBackupReachesTheProgressWindow()
        {
            tray.Arrived<TCPCommand>(c => c.Command == Commands.Register);
            frmbkpProgress progress = (frmbkpProgress)typeof(Preferences).GetField("frmProgress", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tray.Tray);
            Label percent = (Label)typeof(frmbkpProgress).GetField("lblProgPerc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(progress);

            TCPIP.Instance.SendMessage(new ProgressResponse("", "1::<item fname=\"a.txt\" size=\"2048\" cumsize=\"1024\" totrfsize=\"4096\" telapse=\"00:00:05\" tleft=\"00:00:10\" totpers=\"40\" trfrate=\"1 MB/s\" bckstart=\"0\" type=\"F\" username=\"" + TrayFixture.User + "\"/>", OpType.Backup, TrayFixture.User, ""));

            Assert.Equal("40%", TrayFixture.Until(() => tray.OnTray(() => percent.Text == "40%" ? percent.Text : null)));
            Assert.Equal(TrayFixture.User, progress.UserName);
        }
    }
}
