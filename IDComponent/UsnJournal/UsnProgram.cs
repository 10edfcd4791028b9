namespace UsnJournal
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.InteropServices;
    using IDComponent.BackupRestore;
    using IDComponent.Utility;
    using Microsoft.Win32.SafeHandles;

    /// <summary>
    /// Change-journal (USN) state of the NTFS volumes of the whole-machine backup. The journal id
    /// and next USN of each volume are kept in a file "&lt;letter&gt;#&lt;journal id&gt;#&lt;next usn&gt;" a line,
    /// so that the next incremental backup knows whether the journal still covers every change.
    /// </summary>
    public static class UsnProgram
    {
        private const uint FSCTL_QUERY_USN_JOURNAL = 0x000900f4;

        [StructLayout(LayoutKind.Sequential)]
        private struct USN_JOURNAL_DATA
        {
            public ulong UsnJournalID;
            public long FirstUsn;
            public long NextUsn;
            public long LowestValidUsn;
            public long MaxUsn;
            public ulong MaximumSize;
            public ulong AllocationDelta;
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern SafeFileHandle CreateFile(string name, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle device, uint code, IntPtr inBuffer, int inSize, out USN_JOURNAL_DATA outBuffer, int outSize, out int returned, IntPtr overlapped);

        /// <summary>Writes the journal state of every NTFS volume into the file.</summary>
        public static void GetUsnInfoForNtFsVolumes(string sInfoFile, Util objUtil)
        {
            List<string> lines = new List<string>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                USN_JOURNAL_DATA data;
                if (drive.IsReady && drive.DriveFormat == "NTFS" && Query(drive.Name.Substring(0, 1), out data))
                {
                    lines.Add(drive.Name.Substring(0, 1) + "#" + data.UsnJournalID + "#" + data.NextUsn);
                }
            }
            File.WriteAllLines(sInfoFile, lines.ToArray());
        }

        /// <summary>
        /// True when an incremental backup cannot rely on the journals: a volume has no saved state,
        /// its journal was recreated, or the saved USN is older than the journal's first valid one.
        /// </summary>
        public static bool CheckIfFullScanRequired(Dictionary<string, string> volumes, Util objUtil, string sUserName, bool bIsOnlineBackup)
        {
            Dictionary<string, string[]> saved = ReadState(StateFile(sUserName, bIsOnlineBackup));
            foreach (string letter in volumes.Keys)
            {
                string[] state;
                USN_JOURNAL_DATA data;
                if (!saved.TryGetValue(letter.Substring(0, 1).ToUpperInvariant(), out state) || !Query(letter.Substring(0, 1), out data))
                {
                    return true;
                }
                if (state[1] != data.UsnJournalID.ToString() || long.Parse(state[2]) < data.LowestValidUsn)
                {
                    objUtil.Write_Trace("UsnProgram: full scan needed for " + letter);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves the current journal state of the volumes for the next incremental backup. For the
        /// machine backup waiting on it, it first tells whether a volume changed since the saved
        /// state (clearing isEmptyBackupSet, then setting emptyBkpsetEvent) and writes UsnStatus.txt
        /// in the enumeration folder: "fullscan" when the journals no longer cover the changes.
        /// </summary>
        public static void GetJournalService(Dictionary<string, string> volumes, Util objUtil, bool bFullScan, string sUserName, bool bIsOnlineBackup)
        {
            bool fullScan = bFullScan || CheckIfFullScanRequired(volumes, objUtil, sUserName, bIsOnlineBackup);
            Dictionary<string, string[]> saved = ReadState(StateFile(sUserName, bIsOnlineBackup));
            List<string> lines = new List<string>();
            foreach (string letter in volumes.Keys)
            {
                USN_JOURNAL_DATA data;
                if (Query(letter.Substring(0, 1), out data))
                {
                    lines.Add(letter.Substring(0, 1).ToUpperInvariant() + "#" + data.UsnJournalID + "#" + data.NextUsn);
                }
            }
            string file = StateFile(sUserName, bIsOnlineBackup);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, lines.ToArray());

            EntireMachineBackup embState = EntireMachineBackup.Instance;
            if (fullScan || lines.Count < volumes.Count || lines.Exists(line => !saved.ContainsKey(line.Split('#')[0]) || saved[line.Split('#')[0]][2] != line.Split('#')[2]))
            {
                embState.isEmptyBackupSet = false;
            }
            embState.emptyBkpsetEvent.Set();
            if (!string.IsNullOrEmpty(embState.EnumerationFolderPath))
            {
                Directory.CreateDirectory(embState.EnumerationFolderPath);
                File.WriteAllText(embState.EnumerationFolderPath + "UsnStatus.txt", fullScan ? "fullscan" : "incremental");
            }
        }

        private static string StateFile(string sUserName, bool bIsOnlineBackup)
        {
            return Util.GetAppDataPath() + Util.IBCOMMON + "\\" + sUserName + "\\" + (bIsOnlineBackup ? "UsnOnline.txt" : "UsnLocal.txt");
        }

        private static Dictionary<string, string[]> ReadState(string sFile)
        {
            Dictionary<string, string[]> state = new Dictionary<string, string[]>();
            if (File.Exists(sFile))
            {
                foreach (string line in File.ReadAllLines(sFile))
                {
                    string[] parts = line.Split('#');
                    if (parts.Length == 3)
                    {
                        state[parts[0].ToUpperInvariant()] = parts;
                    }
                }
            }
            return state;
        }

        private static bool Query(string sLetter, out USN_JOURNAL_DATA data)
        {
            data = new USN_JOURNAL_DATA();
            try
            {
                using (SafeFileHandle volume = CreateFile(@"\\.\" + sLetter + ":", 0x80000000, 0x3, IntPtr.Zero, 3, 0, IntPtr.Zero))
                {
                    int returned;
                    return !volume.IsInvalid && DeviceIoControl(volume, FSCTL_QUERY_USN_JOURNAL, IntPtr.Zero, 0, out data, Marshal.SizeOf(typeof(USN_JOURNAL_DATA)), out returned, IntPtr.Zero);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
