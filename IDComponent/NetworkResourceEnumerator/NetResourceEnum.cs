/*
 * Wraps the Windows networking calls of mpr.dll and netapi32.dll in managed methods that map and
 * connect shares, remove those connections, read the share behind a drive letter and list a
 * server's disk shares. The native calls return Windows error codes. Connect turns these into
 * ConnectionStatus values through ToStatus, while the other methods reduce them to a bool, a
 * string or a list. Each method catches exceptions from the native layer and returns a fallback
 * value instead of throwing, and GetShares frees the system-allocated buffer in every path.
 */
namespace NetworkResourceEnumerator
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>Result of connecting to a network share or device.</summary>
    public enum ConnectionStatus
    {
        Unknown,
        Success,
        Connected,
        Failed,
        Failure,
        IsValid,
        IsStorageDevice,
        AlreadyMapped,
        AuthenticationPassed,
        AuthenticationFailedWithCredentials,
        AuthenticationFailedWithBadCredentials,
        InvalidCredentials,
        IncorrectPassword,
        PasswordIncorrect,
        UnAuthorized,
        AccessDenied,
        AccountLimitReached,
        InvalidPath,
        IPNotValid,
        NetworkUnReachable,
        NotAnETCloud,
        Timeout
    }

    /// <summary>
    /// Network connections of this machine through the Windows networking calls (mpr, netapi32):
    /// the share behind a mapped drive, connecting, disconnecting and listing shares.
    /// </summary>
    public class NetResourceEnum
    {
        private const int RESOURCETYPE_DISK = 1;
        private const int CONNECT_UPDATE_PROFILE = 1;

        /// <summary>
        /// Declared as a class, so the marshaler passes it to WNetAddConnection2 by reference, as
        /// the pointer that call expects; dwType defaults to disk, the only resource type used
        /// here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public int dwScope;
            public int dwType = RESOURCETYPE_DISK;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHARE_INFO_1
        {
            public string shi1_netname;
            public uint shi1_type;
            public string shi1_remark;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string username, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(string serverName, int level, out IntPtr buffer, int prefMaxLen, out int entriesRead, out int totalEntries, ref int resumeHandle);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);

        /// <summary>The UNC share a drive letter ("X:") is mapped to, or "" when it is not mapped.</summary>
        public static string GetNetworkSharePathofDrive(string sDrive)
        {
            try
            {
                // Any nonzero result yields an empty string, including one caused by a share name
                // longer than this 1024-character buffer.
                StringBuilder remote = new StringBuilder(1024);
                int length = remote.Capacity;
                // Trailing backslashes are cut, so "X:\" and "X:" both reach the call as "X:".
                return WNetGetConnection(sDrive.TrimEnd('\\'), remote, ref length) == 0 ? remote.ToString() : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>Removes the mapping of the drive letter.</summary>
        public bool DisconnectMappedDrive(string sDrive)
        {
            // A null drive throws here, before Cancel's catch can turn the failure into false.
            return Cancel(sDrive.TrimEnd('\\'));
        }

        /// <summary>Closes this machine's connection to the share.</summary>
        public bool CloseSharedPathConnection(string sSharePath)
        {
            return Cancel(sSharePath.TrimEnd('\\'));
        }

        /// <summary>Connects (and with a local name maps) the share with the credentials.</summary>
        public static ConnectionStatus Connect(string sLocalName, string sRemoteName, string sUserName, string sPassword)
        {
            try
            {
                // An empty local name becomes null, which connects to the share without assigning
                // a drive letter.
                NETRESOURCE resource = new NETRESOURCE { lpLocalName = string.IsNullOrEmpty(sLocalName) ? null : sLocalName, lpRemoteName = sRemoteName.TrimEnd('\\') };
                // Empty credentials are passed as null, so the call uses the current user's. Only
                // a drive mapping is saved to the profile with CONNECT_UPDATE_PROFILE; a plain
                // share connection gets flag 0.
                return ToStatus(WNetAddConnection2(resource, string.IsNullOrEmpty(sPassword) ? null : sPassword, string.IsNullOrEmpty(sUserName) ? null : sUserName, string.IsNullOrEmpty(sLocalName) ? 0 : CONNECT_UPDATE_PROFILE));
            }
            catch (Exception)
            {
                // Any exception, including one from a null remote name or a missing DLL, is
                // reported as NetworkUnReachable rather than thrown.
                return ConnectionStatus.NetworkUnReachable;
            }
        }

        /// <summary>The disk shares of a server ("\\host").</summary>
        public static List<string> GetShares(string sServer)
        {
            List<string> shares = new List<string>();
            IntPtr buffer = IntPtr.Zero;
            try
            {
                int read, total, resume = 0;
                // Level 1 asks for SHARE_INFO_1 records, and -1 as the preferred length lets the
                // system size the buffer for all entries, so one call is made and the resume
                // handle is not reused.
                if (NetShareEnum(sServer, 1, out buffer, -1, out read, out total, ref resume) == 0)
                {
                    int size = Marshal.SizeOf(typeof(SHARE_INFO_1));
                    for (int i = 0; i < read; i++)
                    {
                        // Entries lie back to back, so entry i starts i * size bytes into the
                        // buffer; with a 24-byte record in a 64-bit process, the third entry (i =
                        // 2) is read at offset 48.
                        SHARE_INFO_1 info = (SHARE_INFO_1)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(SHARE_INFO_1));
                        // type 0 is a disk share; special shares (IPC$, C$) end with '$'
                        if ((info.shi1_type & 0xFF) == 0 && !info.shi1_netname.EndsWith("$"))
                        {
                            shares.Add(info.shi1_netname);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // no share list can be had here
            }
            finally
            {
                // Runs even after an exception while reading entries; when the call failed before
                // allocating, buffer is still zero and nothing is freed.
                if (buffer != IntPtr.Zero)
                {
                    NetApiBufferFree(buffer);
                }
            }
            return shares;
        }

        /// <summary>The connection status of a Windows networking error code.</summary>
        public static ConnectionStatus ToStatus(int nError)
        {
            // 0 is the only success, and any code not listed here falls to Failed.
            switch (nError)
            {
                case 0: return ConnectionStatus.Success;
                case 5: return ConnectionStatus.AccessDenied;
                case 53: case 67: return ConnectionStatus.InvalidPath;
                case 85: case 1219: return ConnectionStatus.AlreadyMapped;
                case 86: return ConnectionStatus.IncorrectPassword;
                case 1326: return ConnectionStatus.AuthenticationFailedWithBadCredentials;
                case 1203: case 1222: case 1231: return ConnectionStatus.NetworkUnReachable;
                case 1394: case 71: return ConnectionStatus.AccountLimitReached;
                case 121: return ConnectionStatus.Timeout;
                default: return ConnectionStatus.Failed;
            }
        }

        /// <summary>
        /// With force set, the connection is closed even while files are open, and
        /// CONNECT_UPDATE_PROFILE also drops a remembered mapping; a nonzero code or any exception
        /// gives false.
        /// </summary>
        private static bool Cancel(string sName)
        {
            try
            {
                return WNetCancelConnection2(sName, CONNECT_UPDATE_PROFILE, true) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
