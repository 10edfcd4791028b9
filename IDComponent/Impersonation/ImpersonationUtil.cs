namespace IDComponent.Impersonation
{
    using System;
    using System.Diagnostics;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Security.Principal;

    /// <summary>
    /// Lets the service act for the signed-in user of a Windows profile: it borrows the token of
    /// a process (explorer.exe) that runs as that user.
    /// </summary>
    public static class ImpersonationUtil
    {
        private const uint TOKEN_ALL_ACCESS = 0xF01FF;
        private const uint PROCESS_QUERY_INFORMATION = 0x400;

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr OpenProcess(uint access, bool inherit, int processId);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr process, uint access, out IntPtr token);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Impersonates the profile's user until the result is disposed. Where no token can be
        /// had (the user is not signed in, or no Windows tokens exist) the caller keeps its own
        /// identity and disposing does nothing.
        /// </summary>
        public static IDisposable ImpersonateAsUser(string sProfileName)
        {
            IntPtr token = GetUserToken(sProfileName);
            if (token == IntPtr.Zero)
            {
                return new Impersonation(null, IntPtr.Zero);
            }
            try
            {
                return new Impersonation(WindowsIdentity.Impersonate(token), token);
            }
            catch (Exception)
            {
                CloseHandle(token);
                return new Impersonation(null, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Starts the command line (program path, then its arguments after a space) for the
        /// profile's user. Without a token for that user it is started as this process's user.
        /// </summary>
        public static bool LaunchAsUser(string sProfileName, string sCommandLine)
        {
            string program = sCommandLine;
            string arguments = string.Empty;
            int exe = sCommandLine.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            if (exe > 0 && exe + 4 < sCommandLine.Length)
            {
                program = sCommandLine.Substring(0, exe + 4);
                arguments = sCommandLine.Substring(exe + 4).Trim();
            }
            try
            {
                using (ImpersonateAsUser(sProfileName))
                {
                    return Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }) != null;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static IntPtr GetUserToken(string sProfileName)
        {
            try
            {
                foreach (Process explorer in Process.GetProcessesByName("explorer"))
                {
                    using (ManagementObject process = new ManagementObject("Win32_Process.Handle='" + explorer.Id + "'"))
                    {
                        object[] owner = new object[2];
                        process.InvokeMethod("GetOwner", owner);
                        if (!string.Equals(owner[0] as string, sProfileName, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                    }
                    IntPtr handle = OpenProcess(PROCESS_QUERY_INFORMATION, false, explorer.Id);
                    IntPtr token = IntPtr.Zero;
                    bool opened = handle != IntPtr.Zero && OpenProcessToken(handle, TOKEN_ALL_ACCESS, out token);
                    if (handle != IntPtr.Zero)
                    {
                        CloseHandle(handle);
                    }
                    if (opened)
                    {
                        return token;
                    }
                }
            }
            catch (Exception)
            {
                // no Windows process owners or tokens here
            }
            return IntPtr.Zero;
        }

        private sealed class Impersonation : IDisposable
        {
            private WindowsImpersonationContext m_Context;
            private IntPtr m_Token;

            public Impersonation(WindowsImpersonationContext context, IntPtr token)
            {
                m_Context = context;
                m_Token = token;
            }

            public void Dispose()
            {
                if (m_Context != null)
                {
                    m_Context.Undo();
                    m_Context = null;
                }
                if (m_Token != IntPtr.Zero)
                {
                    CloseHandle(m_Token);
                    m_Token = IntPtr.Zero;
                }
            }
        }
    }
}
