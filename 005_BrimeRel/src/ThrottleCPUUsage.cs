using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BrimeRel
{
    /// <summary>
    /// Caps the CPU share of processes through a Windows job object with a hard CPU rate limit
    /// (Windows 8 and later).
    /// </summary>
    static class ThrottleCPUUsage
    {
        private const int JobObjectCpuRateControlInformation = 15;
        private const uint JOB_OBJECT_CPU_RATE_CONTROL_ENABLE = 0x1;
        private const uint JOB_OBJECT_CPU_RATE_CONTROL_HARD_CAP = 0x4;

        private static IntPtr hJob = IntPtr.Zero;

        [StructLayout(LayoutKind.Sequential)]
        private struct JOBOBJECT_CPU_RATE_CONTROL_INFORMATION
        {
            public uint ControlFlags;
            public uint CpuRate;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr CreateJobObject(IntPtr lpJobAttributes, string lpName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetInformationJobObject(IntPtr hJob, int JobObjectInfoClass, ref JOBOBJECT_CPU_RATE_CONTROL_INFORMATION lpJobObjectInfo, uint cbJobObjectInfoLength);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool AssignProcessToJobObject(IntPtr hJob, IntPtr hProcess);

        /// <summary>
        /// Limits the processes named processName (without ".exe"), or this process when the name
        /// is empty, to percent of the machine's CPU. 100 or more means no cap and changes
        /// nothing. Returns false when the limit could not be applied.
        /// </summary>
        public static bool ThrottleProcessCPU(int percent, string processName)
        {
            if (percent >= 100 || percent <= 0)
            {
                return true;
            }
            try
            {
                if (hJob == IntPtr.Zero)
                {
                    hJob = CreateJobObject(IntPtr.Zero, null);
                }
                // The rate is given in hundredths of a percent.
                JOBOBJECT_CPU_RATE_CONTROL_INFORMATION info = new JOBOBJECT_CPU_RATE_CONTROL_INFORMATION();
                info.ControlFlags = JOB_OBJECT_CPU_RATE_CONTROL_ENABLE | JOB_OBJECT_CPU_RATE_CONTROL_HARD_CAP;
                info.CpuRate = (uint)(percent * 100);
                if (!SetInformationJobObject(hJob, JobObjectCpuRateControlInformation, ref info, (uint)Marshal.SizeOf(info)))
                {
                    return false;
                }
                Process[] processes = string.IsNullOrEmpty(processName) ? new Process[] { Process.GetCurrentProcess() } : Process.GetProcessesByName(processName);
                bool assigned = processes.Length > 0;
                foreach (Process process in processes)
                {
                    assigned &= AssignProcessToJobObject(hJob, process.Handle);
                }
                return assigned;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
