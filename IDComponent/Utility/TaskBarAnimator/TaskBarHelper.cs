using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IDComponent.Utility.TaskBarAnimator
{
    /// <summary>
    /// Shows the progress of the running backup on the main window's task bar button (the
    /// Windows shell's ITaskbarList3): a percentage from "1" to "100" sets the progress, "0"
    /// (sent when the backup ends) or "" clears it. Where the shell has no task bar list (Mono),
    /// nothing is shown.
    /// </summary>
    public static class TaskBarHelper
    {
        private const int TBPF_NOPROGRESS = 0;
        private const int TBPF_NORMAL = 2;

        [ComImport, Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ITaskbarList3
        {
            void HrInit();
            void AddTab(IntPtr hwnd);
            void DeleteTab(IntPtr hwnd);
            void ActivateTab(IntPtr hwnd);
            void SetActiveAlt(IntPtr hwnd);
            void MarkFullscreenWindow(IntPtr hwnd, [MarshalAs(UnmanagedType.Bool)] bool fFullscreen);
            void SetProgressValue(IntPtr hwnd, ulong ullCompleted, ulong ullTotal);
            void SetProgressState(IntPtr hwnd, int tbpFlags);
        }

        [ComImport, Guid("56FDF344-FD6D-11d0-958A-006097C9A090"), ClassInterface(ClassInterfaceType.None)]
        private class TaskbarList
        {
        }

        private static ITaskbarList3 m_TaskbarList;

        public static void ShowStatus(string sPercent)
        {
            int percent;
            bool shown = int.TryParse(sPercent, out percent) && percent > 0;
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (main == null)
            {
                return;
            }
            MethodInvoker show = delegate
            {
                try
                {
                    if (m_TaskbarList == null)
                    {
                        m_TaskbarList = (ITaskbarList3)new TaskbarList();
                        m_TaskbarList.HrInit();
                    }
                    m_TaskbarList.SetProgressState(main.Handle, shown ? TBPF_NORMAL : TBPF_NOPROGRESS);
                    if (shown)
                    {
                        m_TaskbarList.SetProgressValue(main.Handle, (ulong)Math.Min(100, percent), 100);
                    }
                }
                catch
                {
                    // no task bar list here
                }
            };
            if (main.InvokeRequired)
            {
                main.BeginInvoke(show);
            }
            else
            {
                show();
            }
        }
    }
}
