// Stand-in for Microsoft.Exchange.WebServices.Data.EmailMessage (EWS Managed API, not served): a mail
// kept as the MIME it was given; subject and recipients are read from that MIME with MimeKit.
using System;
using System.IO;
using System.Linq;
using MimeKit;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// A mail message.
    /// </summary>
    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service, "IPM.Note")
        {
        }

        public static EmailMessage Bind(ExchangeService service, ItemId id, PropertySet propertySet)
        {
            // The propertySet argument is ignored in this stub, so the whole stored item is loaded
            // rather than only the properties the set names, as EWS does.
            return BindItem<EmailMessage>(service, id);
        }

        public static EmailMessage Bind(ExchangeService service, ItemId id)
        {
            return BindItem<EmailMessage>(service, id);
        }

        internal override byte[] BuildMime()
        {
            MimeMessage message = new MimeMessage();
            message.Subject = Subject ?? "";
            message.Body = new TextPart("plain") { Text = Body.ToString() };
            using (MemoryStream stream = new MemoryStream())
            {
                message.WriteTo(stream);
                return stream.ToArray();
            }
        }

        internal override void OnMimeContentSet(byte[] content)
        {
            try
            {
                MimeMessage message = MimeMessage.Load(new MemoryStream(content));
                Subject = message.Subject;
                Set("DisplayTo", string.Join("; ", message.To.Mailboxes.Select(m => string.IsNullOrEmpty(m.Name) ? m.Address : m.Name)));
                Set("DisplayCc", string.Join("; ", message.Cc.Mailboxes.Select(m => string.IsNullOrEmpty(m.Name) ? m.Address : m.Name)));
            }
            catch (FormatException)
            {
            }
        }
    }
}
