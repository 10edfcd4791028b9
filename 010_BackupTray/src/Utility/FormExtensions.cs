using System.Windows.Forms;
using UserControls.Utility;

namespace BackupTray
{
    /// <summary>
    /// Localization of the tray's own forms.
    /// </summary>
    public static class FormExtensions
    {
        /// <summary>
        /// Sets the texts of the form and its controls in the chosen language.
        /// </summary>
        public static void RenderControls(this Form form)
        {
            LocalizationUtility.RenderControls(form);
        }
    }
}
