// Stand-in for glib.Email.MimeReader (glib.Email MIME reader, not served): reads a .eml/MIME
// file with MimeKit and hands back its text bodies and attachments as an RxMailMessage.
using System;
using System.IO;
using System.Net.Mail;
using MimeKit;

namespace glib.Email
{
    /// <summary>
    /// Reads a MIME message from a file.
    /// </summary>
    public class MimeReader
    {
        /// <summary>
        /// Parses the MIME file at <paramref name="path"/>: each text/plain and text/html body part
        /// becomes an alternate view, each attachment part an attachment with its decoded content.
        /// </summary>
        public RxMailMessage GetEmail(string path)
        {
            MimeMessage mime = MimeMessage.Load(path);
            RxMailMessage email = new RxMailMessage();
            foreach (MimeEntity entity in mime.BodyParts)
            {
                MimePart part = entity as MimePart;
                if (part == null || part.Content == null)
                {
                    continue;
                }
                MemoryStream content = new MemoryStream();
                part.Content.DecodeTo(content);
                content.Position = 0;
                if (part.IsAttachment)
                {
                    string name = part.FileName ?? "attachment";
                    Attachment attachment;
                    try
                    {
                        attachment = new Attachment(content, name, part.ContentType.MimeType);
                    }
                    catch (FormatException)
                    {
                        attachment = new Attachment(content, name, "application/octet-stream");
                    }
                    email.Attachments.Add(attachment);
                }
                else if (part.ContentType.IsMimeType("text", "plain") || part.ContentType.IsMimeType("text", "html"))
                {
                    email.AlternateViews.Add(new AlternateView(content, part.ContentType.MimeType));
                }
            }
            return email;
        }
    }
}
