// Stand-in for the Exchange mailbox server behind EWS (not available on these machines): the mailboxes
// live in a folder of files. A file: service URL is that folder itself; any other URL names the folder
// <root>/<host>, where <root> is the setting EWS_MAILBOX_ROOT (environment) or else the folder "EWS"
// beside this assembly. In it each mailbox is a folder named by its SMTP address (its root folder,
// "Top of Information Store"); each mail folder is a sub-folder holding folder.xml (name and class),
// one <id>.item file (XML) per item, and its child folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Microsoft.Exchange.WebServices.Data
{
    internal class MailboxStore
    {
        internal const string FolderFile = "folder.xml";
        internal const string ItemExtension = ".item";
        internal const string RootName = "Top of Information Store";

        private readonly ExchangeService service;

        internal MailboxStore(ExchangeService service)
        {
            this.service = service;
            Uri url = service.Url;
            Root = url.IsFile ? url.LocalPath : Path.Combine(DefaultRoot, url.Host);
        }

        /// <summary>
        /// The folder that holds one sub-folder per mail server host.
        /// </summary>
        internal static string DefaultRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("EWS_MAILBOX_ROOT");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "EWS") : root;
            }
        }

        internal string Root { get; private set; }

        internal IEnumerable<string> MailboxAddresses()
        {
            return Directory.Exists(Root) ? Directory.GetDirectories(Root).Select(Path.GetFileName).OrderBy(a => a) : Enumerable.Empty<string>();
        }

        /// <summary>
        /// The folder of the mailbox <paramref name="address"/>, or of the impersonated user when none is named.
        /// </summary>
        internal string MailboxPath(string address)
        {
            if (string.IsNullOrEmpty(address) && service.ImpersonatedUserId != null)
            {
                address = service.ImpersonatedUserId.Id;
            }
            if (string.IsNullOrEmpty(address))
            {
                throw new InvalidOperationException("The request requires a mailbox: name one or set ImpersonatedUserId.");
            }
            string path = Path.Combine(Root, address.ToLowerInvariant());
            if (!Directory.Exists(path))
            {
                throw new InvalidOperationException("The SMTP address has no mailbox associated with it.");
            }
            return path;
        }

        /// <summary>
        /// The directory of the folder that <paramref name="id"/> names.
        /// </summary>
        internal string FolderPath(FolderId id)
        {
            if (id.UniqueId == null)
            {
                return MailboxPath(id.Mailbox == null ? null : id.Mailbox.Address);
            }
            string[] parts = Decode(id.UniqueId);
            string path = Path.Combine(MailboxPath(parts[0]), parts[1]);
            if (!Directory.Exists(path))
            {
                throw new InvalidOperationException("The specified folder could not be found in the store.");
            }
            return path;
        }

        /// <summary>
        /// The id of the folder kept in directory <paramref name="path"/>: its mailbox and its path in it.
        /// </summary>
        internal FolderId FolderIdOf(string path)
        {
            string relative = RelativeToMailbox(path, out string address);
            return new FolderId(Encode(address, relative));
        }

        internal ItemId NewItemId(string folderPath, out string itemPath)
        {
            string guid = Guid.NewGuid().ToString("N");
            itemPath = Path.Combine(folderPath, guid + ItemExtension);
            RelativeToMailbox(folderPath, out string address);
            return new ItemId(Encode(address, guid));
        }

        internal ItemId ItemIdOf(string itemPath)
        {
            RelativeToMailbox(itemPath, out string address);
            return new ItemId(Encode(address, Path.GetFileNameWithoutExtension(itemPath)));
        }

        /// <summary>
        /// The file of the item that <paramref name="id"/> names, or null when there is none.
        /// </summary>
        internal string FindItemFile(ItemId id)
        {
            string[] parts;
            try
            {
                parts = Decode(id.UniqueId);
            }
            catch (FormatException)
            {
                return null;
            }
            string mailbox = Path.Combine(Root, parts[0]);
            if (!Directory.Exists(mailbox))
            {
                return null;
            }
            return Directory.GetFiles(mailbox, parts[1] + ItemExtension, SearchOption.AllDirectories).FirstOrDefault();
        }

        private string RelativeToMailbox(string path, out string address)
        {
            string relative = path.Substring(Root.Length).Trim(Path.DirectorySeparatorChar);
            int slash = relative.IndexOf(Path.DirectorySeparatorChar);
            address = slash < 0 ? relative : relative.Substring(0, slash);
            return slash < 0 ? "" : relative.Substring(slash + 1);
        }

        private static string Encode(string address, string local)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(address + "|" + local.Replace(Path.DirectorySeparatorChar, '/')));
        }

        private static string[] Decode(string uniqueId)
        {
            string text = Encoding.UTF8.GetString(Convert.FromBase64String(uniqueId));
            int bar = text.IndexOf('|');
            if (bar < 0)
            {
                throw new FormatException("Id is malformed.");
            }
            return new[] { text.Substring(0, bar), text.Substring(bar + 1).Replace('/', Path.DirectorySeparatorChar) };
        }

        /// <summary>
        /// Reads the name and class of the folder in <paramref name="path"/>; a mailbox root has no folder.xml.
        /// </summary>
        internal static void ReadFolder(string path, out string displayName, out string folderClass)
        {
            displayName = RootName;
            folderClass = null;
            string file = Path.Combine(path, FolderFile);
            if (File.Exists(file))
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                displayName = document.DocumentElement.GetAttribute("name");
                folderClass = document.DocumentElement.GetAttribute("class");
            }
        }

        internal static void WriteFolder(string path, string displayName, string folderClass)
        {
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(path, FolderFile), new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("folder");
                writer.WriteAttributeString("name", displayName);
                writer.WriteAttributeString("class", folderClass);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// A directory name for a folder display name.
        /// </summary>
        internal static string DirectoryName(string displayName)
        {
            StringBuilder name = new StringBuilder();
            foreach (char c in displayName)
            {
                name.Append(Path.GetInvalidFileNameChars().Contains(c) || c == '\\' || c == '/' || c == ':' ? '_' : c);
            }
            return name.ToString();
        }
    }
}
