/*
 * Defines a callback type that receives WinForms link-click event data.
 */
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// Unlike standard event handlers, this signature carries no sender parameter.
    /// </summary>
    public delegate void MessageBoxLinkClickedHandler(LinkLabelLinkClickedEventArgs linkData);
}
