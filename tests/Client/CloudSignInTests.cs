/*
 * Runs CloudServer.exe under mono as a class fixture, with CLOUD_DATA set to a new folder that
 * holds three accounts named after one run prefix. The constructor returns only once the server
 * accepts TCP connections on the port from the ServerName resource. The tests then work the Login
 * form directly, from the main window or on their own. After each sign-in they read the profile
 * ini values and private fields of the forms through reflection. The accounts are a for plain
 * sign-in, b for the attempt counter and c, marked NOT SET, for the private key step.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Client.Forms;
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls.Utility;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The cloud stand-in (bin/CloudServer.exe) run as its own process on the resource data's port, with
    /// its own data folder and three accounts whose names are new for each run.
    /// </summary>
    public sealed class CloudServerProcess : IDisposable
    {
        /// <summary>
        /// The run prefix makes the account names new for each fixture, so stored sign-in counters
        /// from earlier runs do not carry over.
        /// </summary>
        public readonly string Run = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Process server;

        public CloudServerProcess()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "accounts.txt"),
                Run + "a@example.com|" + Run + "a|Secret123|A|DEFAULT|SET||0|10737418240|0\n"
                + Run + "b@example.com|" + Run + "b|Secret123|A|DEFAULT|SET||0|10737418240|0\n"
                + Run + "c@example.com|" + Run + "c|Secret123|A|DEFAULT|NOT SET||0|10737418240|0\n");
            // The executable sits one folder above the test binaries' base directory.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "CloudServer.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["CLOUD_DATA"] = folder;
            server = Process.Start(start);
            // The redirected output and error are read and thrown away, so the child process does
            // not block on a full pipe.
            server.OutputDataReceived += (sender, e) => { };
            server.ErrorDataReceived += (sender, e) => { };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            // Uri.Port gives the scheme's default port when the resource names no port.
            int port = new Uri(ResourceDictionary.Resources.GetResource("ServerName")).Port;
            // Tries up to 200 times, 100 ms apart, about 20 seconds. It stops early if the process
            // has exited and returns on the first successful connection, and the using block
            // closes that probe connection.
            for (int i = 0; i < 200 && !server.HasExited; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("CloudServer.exe did not start on port " + port);
        }

        public void Dispose()
        {
            // Kill is called only while the process is still running. WaitForExit ensures it has
            // ended before its data folder is deleted.
            if (!server.HasExited)
            {
                server.Kill();
            }
            server.WaitForExit();
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// Sign-in from the Login form of the main window, as the user does it, against the cloud stand-in.
    /// </summary>
    public class CloudSignInTests : IClassFixture<CloudServerProcess>
    {
        private readonly string run;
        private readonly GlobalOperation global;
        private readonly Util util;

        public CloudSignInTests(CloudServerProcess server)
        {
            run = server.Run;
            // Resources are loaded first, because the profile calls and GlobalOperation below read
            // resource values.
            ResourceDictionary.Resources.LoadResources(4);
            Util.SetCurrentProfileUser(Util.GetCurrentProfilename());
            global = new GlobalOperation();
            util = new Util(global.sLogPath, global.sEXEPath);
        }

        [Fact]
        public void LoginSignsInAndTheMainWindowShowsTheAccount()
        {
            SignIn(run + "a@example.com", "Secret123", (main, login) =>
            {
                Assert.Equal(run + "a", ((Label)Field(main, "lbl_UserName")).Text);
                // Loggedin is read from the IDrive ini in the common folder, since Profile with an
                // empty folder reads there.
                Assert.Equal("1", Profile(string.Empty, ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI"), "Loggedin"));
            });
        }

        /// <summary>
        /// Each of ten wrong passwords must give the authentication failure message and raise the
        /// stored LTRY_ counter to that attempt's number. After that, even the right password is
        /// refused with the too-many-attempts message.
        /// </summary>
        [Fact]
        public void AWrongPasswordIsRefusedAndTheTenthLocksTheSignIn()
        {
            using (Login login = new Login())
            {
                LinkLabel message = (LinkLabel)Field(login, "lblMessage_Loginfrm");
                login.InitialPanelSettings("Login", string.Empty);
                login.Show();
                login.textBox_Username.Text = run + "b@example.com";
                for (int attempt = 1; attempt <= 10; attempt++)
                {
                    login.textBox_Password.Text = "Wrong" + attempt;
                    login.Login_Click(Login.LoginSource.FROM_LOGIN_BUTTON);
                    Assert.Equal(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_AUTHENTICATIONFAILED"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE")), message.Text);
                    Assert.Equal(attempt.ToString(), Profile(string.Empty, ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI"), "LTRY_" + run + "b"));
                }

                login.textBox_Password.Text = "Secret123";
                login.Login_Click(Login.LoginSource.FROM_LOGIN_BUTTON);
                Assert.Equal(LocalizationUtility.GetLocalizedMessage("MSG_TOO_MANY_SIGNIN_ATTEMPTS"), message.Text);
                login.Hide();
            }
        }

        [Fact]
        public void AnAccountWithoutKeyGoesThroughThePrivateKeyStep()
        {
            SignIn(run + "c@example.com", "Secret123", (main, login) =>
            {
                // Account c has no key, so the private key panel must be showing after sign-in
                // before the test picks a private key.
                Assert.True(((Panel)Field(login, "panel_PrivateKey")).Visible);
                ((RadioButton)Field(login, "rbPrivateKey_Lgn")).Checked = true;
                ((TextBox)Field(login, "textBox_PvtKey")).Text = "My-key-42";
                ((TextBox)Field(login, "textBox_PvtKeyCnf")).Text = "My-key-42";
                // btnContinue_Click is a private handler, so reflection calls it with the form as
                // the sender.
                typeof(Login).GetMethod("btnContinue_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(login, new object[] { login, EventArgs.Empty });

                // The key type is stored in the server ini inside the account's own folder under
                // the common folder.
                Assert.Equal("PRIVATE", Profile(run + "c\\", ResourceDictionary.Resources.GetResource("IBWINSERVERINI"), "KEYTYPE"));
                Assert.Equal(run + "c", ((Label)Field(main, "lbl_UserName")).Text);
            });
        }

        /// <summary>Opens the main window as Program.Main does, with no saved sign-in, and signs in from its Login form.</summary>
        private void SignIn(string email, string password, Action<Main_UI, Login> check)
        {
            // StatusKey 0 is written before the main window is built, so it opens the Login form
            // instead of a saved session.
            util.WriteUserProfile(global.sLogPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\", ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), "StatusKey", "0");
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = new Main_UI(string.Empty, mutex))
            {
                main.Show();
                // DoEvents runs the pending window messages, so the Login form is open and visible
                // before it is looked up.
                Application.DoEvents();
                MainUITests.KeepQuiet(main);
                // Single throws unless exactly one visible Login form is open.
                Login login = Application.OpenForms.OfType<Login>().Single(form => form.Visible);
                login.textBox_Username.Text = email;
                login.textBox_Password.Text = password;
                login.Login_Click(Login.LoginSource.FROM_LOGIN_BUTTON);
                check(main, login);
                login.Hide();
                main.Hide();
            }
        }

        private string Profile(string folder, string file, string key)
        {
            string value = string.Empty;
            // The folder is appended to the common path, so an empty folder reads the common
            // folder's own ini file.
            util.ReadUserProfile(global.sLogPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\" + folder, file, ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), key, ref value);
            return value;
        }

        private static object Field(object form, string name)
        {
            // Reads a private instance field by name; a misspelled name makes GetField return
            // null, and the GetValue call then throws.
            return form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
