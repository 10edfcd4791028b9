/*
 * Starts the WinForms client. It turns on visual styles, logs unhandled exceptions, loads
 * resources, reads the system font and the command-line arguments, and then uses a named global
 * mutex so that only one instance runs per profile. The mutex name combines the app GUID, the app
 * id and the current profile name. If a process already holds that name, its window is restored
 * and brought forward and this process ends. Otherwise a new mutex is created, the profile and
 * tray check runs, and Main_UI is run with the start argument, the mutex and the auto-update flag.
 */
using System;
using System.Windows.Forms;
using IDComponent.Utility;
using System.IO;
using System.Threading;
using System.Resources;
using System.Runtime.InteropServices;
using UserControls.Utility;
using IDComponent.AppResource;
using IDComponent.TCP;
using System.Net.NetworkInformation;

namespace Client
{
    static class Program
    {
        /// <summary>
        /// Win32 calls used to find the window of an instance that is already running and bring it
        /// to the front.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetForegroundWindow(int hWnd);

        [DllImport("User32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Passed to ShowWindow so that a minimized window from the running instance is restored.
        /// </summary>
        private const int SW_NORMAL = 1;
        [DllImport("user32")]
        static extern int ShowWindow(int hwnd, int nCmdShow);

        public static string strFontName = "Arial";
        public static string ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
        /// <summary>
        /// Held in a static field and handed to Main_UI, so the named mutex stays referenced while
        /// the UI runs; later launches detect it by name.
        /// </summary>
        public static Mutex mutex;
        static string appGuid = "402844D7-D62B-485c-AB8D-D52CA3700629";
        static int appid = 4;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                // CatchException sends exceptions on the UI thread to Application_ThreadException,
                // so they are logged instead of ending the process through the default dialog.
                Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);

                ResourceDictionary.Resources.LoadResources(appid);

                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Util.SetCurrentProfileUser(Util.GetCurrentProfilename());

                strFontName = Util.GetSysFont();
                string strStartApp = "";
                bool isAutoupdateInstall = false;
                // args[0] is passed unchanged to Main_UI. The auto-update flag is set only when
                // args[1] is exactly "autoupdate", as in the arguments "1 autoupdate".
                if (args.Length != 0)
                {
                    strStartApp = args[0].Trim();
                    if (args.Length > 1 && !String.IsNullOrEmpty(args[1]) && args[1] == "autoupdate")
                    {
                        isAutoupdateInstall = true;
                    }
                }

                // An empty font name stops startup before any mutex exists, so a later launch is
                // not blocked.
                if (strFontName.Trim() == "")
                {
                    MessageBox.Show("Unable to load the application. \nReason: Arial font is missing in your Operating System. \nContact BriveDor Tech support for assistance.", ELMERAIDRIVE);
                    return;
                }
                // The Global\ prefix makes the name visible across all sessions. Stripping special
                // characters from the profile name keeps the name valid, giving one instance per
                // profile rather than one per machine.
                string mutexName = @"Global\" + appGuid + appid + Util.StripSpecialChars(Util.GetCurrentProfilename());
                try
                {
                    // OpenExisting succeeds only when another process holds the name. In that case
                    // the existing window is activated, and Main returns without running a UI.
                    Mutex.OpenExisting(mutexName);
                    int exApp = FindWindow(null, Util.ProductName);
                    ShowWindow(exApp, SW_NORMAL);
                    SetForegroundWindow(exApp);
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    // This branch is reached only when no instance exists for this profile.
                    mutex = new Mutex(false, mutexName);
                    System.GC.Collect();

                    try
                    {
                        string runningProfileName = string.Empty;
                        // When the start argument is "1" the profile check is skipped. Otherwise a
                        // false result ends startup, with a message shown only if the check
                        // reported a running profile name.
                        if (strStartApp != "1" && !Util.CheckProfileAndStartTrayExe(ref runningProfileName))
                        {
                            if (!String.IsNullOrEmpty(runningProfileName))
                            {
                                try
                                {
                                    UserControls.MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SINGLE_PROFILE"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), runningProfileName, ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE")));
                                }
                                catch (Exception ex)
                                {
                                    // A failure while building the localized message is appended
                                    // to a trace file in the startup folder instead of stopping
                                    // the exit path.
                                    string tracePath = Path.Combine(Application.StartupPath, "LocalizationTrace.txt");
                                    File.AppendAllText(tracePath, "Exception in Program.cs " + ex.ToString() + Environment.NewLine);
                                }
                            }

                            return;
                        }
                    }
                    catch
                    {
                    }

                    // Also reached when the profile check throws, because that exception is
                    // swallowed by the empty catch above.
                    Application.Run(new Forms.Main_UI(strStartApp, mutex) { IsAutoUpdateInstall = isAutoupdateInstall });
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes AppDomain-level unhandled exceptions to the TCPServer log; the process may still
        /// terminate afterwards.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            TCPServer.WriteLog("Main_UI unhanded exception " + e.ExceptionObject.ToString() + Environment.NewLine);
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            TCPServer.WriteLog("Main_UI unhanded thread exception " + e.Exception.ToString() + Environment.NewLine);
        }
    }
}
