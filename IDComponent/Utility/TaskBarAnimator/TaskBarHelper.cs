using System;
using System.Windows.Forms;

namespace IDComponent.Utility.TaskBarAnimator
{
    /// <summary>
    /// Shows the progress of the running backup on the main window's task bar button: a
    /// percentage from "1" to "100" sets the progress, "0" (sent when the backup ends) or ""
    /// clears it.
    /// </summary>
    public static class TaskBarHelper
    {
        public static void ShowStatus(string sPercent)
        {
            int percent;
            bool shown = int.TryParse(sPercent, out percent) && percent > 0;
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (main == null)
            {
                return;
            }
            string title = main.Text;
            int mark = title.IndexOf(" (", StringComparison.Ordinal);
            if (mark >= 0 && title.EndsWith("%)", StringComparison.Ordinal))
            {
                title = title.Substring(0, mark);
            }
            string text = shown ? title + " (" + Math.Max(0, Math.Min(100, percent)) + "%)" : title;
            if (main.InvokeRequired)
            {
                main.BeginInvoke(new MethodInvoker(() => main.Text = text));
            }
            else
            {
                main.Text = text;
            }
        }
    }
}
