namespace IDComponent.Utility.TaskBarAnimator
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the progress of the running backup on the main window's task bar button: a
    /// percentage from "0" to "100" sets the progress, "" clears it.
    /// </summary>
    public static class TaskBarHelper
    {
        /// <summary>The last status shown: a percentage, or -1 when cleared.</summary>
        public static int CurrentProgress { get; private set; } = -1;

        public static void ShowStatus(string sPercent)
        {
            int percent;
            CurrentProgress = int.TryParse(sPercent, out percent) ? Math.Max(0, Math.Min(100, percent)) : -1;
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
            string text = CurrentProgress < 0 ? title : title + " (" + CurrentProgress + "%)";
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
