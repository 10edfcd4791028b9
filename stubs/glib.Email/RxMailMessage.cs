// Stand-in for glib.Email.RxMailMessage (glib.Email MIME reader, not served): a received mail
// as a System.Net.Mail.MailMessage, its body parts in AlternateViews and its files in Attachments.
using System.Net.Mail;

namespace glib.Email
{
    /// <summary>
    /// A mail read from a MIME file by <see cref="MimeReader"/>.
    /// </summary>
    public class RxMailMessage : MailMessage
    {
    }
}
