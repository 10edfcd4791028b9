using System.Diagnostics;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A message box whose message is followed by a link that opens a web address.
    /// </summary>
    public static class MessageBoxWithLink
    {
        public static DialogResult Show(string message, string linkText, string url)
        {
            return MessageBoxForm.Show(message + "\n\n" + linkText, linkText, true, delegate(LinkLabelLinkClickedEventArgs linkData)
            {
                Process.Start(url);
            });
        }
    }
}
