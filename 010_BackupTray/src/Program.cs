/*
 * Starts the preferences application as one instance per profile. Main sets up rendering and
 * resources and hooks a handler that shows any unhandled exception in a message box. It then takes
 * a named global mutex built from the GUID, the app id and the current profile name. If the mutex
 * is already held, or the profile check fails, it exits; otherwise it builds the Preferences form
 * with the launch argument and the mutex and runs it. CheckAndDisplayMessage separately warns when
 * the tray executable runs under another user or is already running.
 */
namespace BackupTray
{
    using IDComponent;
    using IDComponent.AppResource;
    using IDComponent.Utility;
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using UserControls;
    using UserControls.Utility;

    /// <summary>
    /// Lets a raw window handle be passed wherever WinForms expects an IWin32Window.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle)
        {
            this._hwnd = handle;
        }

        public IntPtr Handle
        {
            get
            {
                return this._hwnd;
            }
        }
    }

    internal static class Program
    {
        private static string appGuid = "0538A532-3E81-43fe-86F6-7CA1E24D4B16";
        public static int appId = 4;
        public static Mutex mutex;
        public static string strFontName = "Arial";
        public static bool bLoadResource = false;

        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                ResourceDictionary.Resources.LoadResources(appId);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                strFontName = Util.GetSysFont();
                Util.SetCurrentProfileUser(Util.GetCurrentProfilename());
                // An empty system font name ends startup before any mutex is taken or form is
                // shown.
                if (strFontName.Trim() == "")
                {
                    return;
                }
                // Only the first argument is trimmed and used as the launch mode; the second is
                // checked later for "remote".
                string launchArg = "";
                if (args.Length != 0)
                {
                    launchArg = args[0].Trim();
                }
                try
                {
                    // The "Global\\" prefix puts the mutex in the namespace shared across
                    // sessions, and the profile name gives each profile its own lock; the using
                    // block disposes it after Application.Run returns.
                    using (mutex = new Mutex(false, "Global\\" + appGuid + appId + Util.GetCurrentProfilename()))
                    {
                        // A zero timeout makes a second launch for the same profile return at once
                        // instead of waiting.
                        if (!mutex.WaitOne(0, false))
                        {
                            return;
                        }
                        GC.Collect();
                        Preferences preferences;
                        try
                        {
                            string profileOwner = string.Empty;
                            // A "mininstall" argument, in any case, skips the profile check; on a
                            // failed check, the message naming the owner is shown only when the
                            // owner is known and the argument is not exactly "min".
                            if (launchArg.ToLowerInvariant() != "mininstall" && !Util.CheckProfileAndStartTrayExe(ref profileOwner))
                            {
                                if (!string.IsNullOrEmpty(profileOwner) && launchArg != "min")
                                {
                                    string productName = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
                                    MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SINGLE_PROFILE"), new string[] { productName, profileOwner, ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE") }));
                                }
                                return;
                            }
                        }
                        catch
                        {
                        }
                        // Any exception from the profile check is swallowed, so startup still
                        // creates the form.
                        preferences = new Preferences(launchArg, mutex);
                        // The second argument turns on remote mode when it equals "remote"
                        // ignoring case, e.g. "min REMOTE"; any other value or no second argument
                        // sets it false.
                        if (args.Length > 1 && string.Compare(args[1].Trim(), "remote", true) == 0)
                        {
                            preferences.LaunchedFromRemote = true;
                        }
                        else
                        {
                            preferences.LaunchedFromRemote = false;
                        }
                        Application.Run(preferences);
                    }
                }
                catch (Exception)
                {
                }
            }
            catch
            {
            }
        }

        public static void CheckAndDisplayMessage()
        {
            string owner = string.Empty;
            string trayExeName = ResourceDictionary.Resources.GetResource("StrTrayExeName");
            try
            {
                owner = Util.GetProcessOwner(trayExeName);
            }
            catch
            {
            }
            // Another user's instance is reported first and ends the method; otherwise a running
            // tray process gets the generic message. If the owner lookup throws, owner stays empty
            // and only the second check runs.
            if (!string.IsNullOrEmpty(owner.Trim()) && !Util.GetCurrentProfilename().Equals(owner))
            {
                MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_ANOTHER_USER_INSTANCE"), owner), MessageBoxFormButtons.OK);
                return;
            }
            if (Util.IsExeRunning(trayExeName, false))
            {
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ANOTHER_INSTANCE"), MessageBoxFormButtons.OK);
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.ExceptionObject.ToString());
        }
    }
}
