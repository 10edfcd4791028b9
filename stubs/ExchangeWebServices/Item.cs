// Stand-in for the EWS Managed API item types (Microsoft.Exchange.WebServices.Data, not served): Item
// and what it is read and written with. An item is one XML file in its folder's directory of
// MailboxStore; its properties are kept as text, multi-valued ones as lists, files as base64.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// An item of a mailbox: a mail, contact, task or appointment.
    /// </summary>
    public class Item
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.Ordinal);
        private readonly Dictionary<string, List<string>> lists = new Dictionary<string, List<string>>(StringComparer.Ordinal);
        private byte[] mime;
        private string path;

        internal Item(ExchangeService service, string itemClass)
        {
            Service = service;
            Set("ItemClass", itemClass);
        }

        internal ExchangeService Service { get; private set; }

        /// <summary>
        /// The item's attached files, by name.
        /// </summary>
        internal List<KeyValuePair<string, byte[]>> Files { get; } = new List<KeyValuePair<string, byte[]>>();

        public ItemId Id { get; private set; }

        public string ItemClass
        {
            get { return Get<string>("ItemClass"); }
        }

        public string Subject
        {
            get { return Get<string>("Subject"); }
            set { Set("Subject", value); }
        }

        public MessageBody Body
        {
            get { return Get<string>("Body") ?? ""; }
            set { Set("Body", value == null ? null : value.Text); }
        }

        public Importance Importance
        {
            get { return Get("Importance", Importance.Normal); }
            set { Set("Importance", value); }
        }

        public Sensitivity Sensitivity
        {
            // Sensitivity is read-only here and Normal is its only value, while EWS lets it be set
            // and also has Personal, Private and Confidential.
            get { return Get("Sensitivity", Sensitivity.Normal); }
        }

        public DateTime ReminderDueBy
        {
            get { return Get<DateTime>("ReminderDueBy"); }
            set { Set("ReminderDueBy", value); }
        }

        public bool IsReminderSet
        {
            get { return Get<bool>("IsReminderSet"); }
            set { Set("IsReminderSet", value); }
        }

        public string LastModifiedName
        {
            get { return Get<string>("LastModifiedName"); }
        }

        public string DisplayTo
        {
            get { return Get<string>("DisplayTo"); }
        }

        public string DisplayCc
        {
            get { return Get<string>("DisplayCc"); }
        }

        /// <summary>
        /// The item as MIME: what was stored, or else built from its properties.
        /// </summary>
        public MimeContent MimeContent
        {
            get { return new MimeContent("UTF-8", mime ?? BuildMime()); }
            set
            {
                mime = value == null ? null : value.Content;
                if (mime != null)
                {
                    OnMimeContentSet(mime);
                }
            }
        }

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
        {
            Set("Ext." + extendedPropertyDefinition.Tag, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Creates this new item in folder <paramref name="parentFolderId"/>.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            Service.Trace("CreateItem", Subject);
            if (Id != null)
            {
                throw new InvalidOperationException("This operation can't be performed because this service object already has an ID. To update this service object, use the Update() method instead.");
            }
            MailboxStore store = Service.Store;
            Id = store.NewItemId(store.FolderPath(parentFolderId), out path);
            Write();
        }

        /// <summary>
        /// Writes the changes of this item back to the store.
        /// </summary>
        public void Update(ConflictResolutionMode conflictResolutionMode)
        {
            Service.Trace("UpdateItem", Subject);
            if (path == null)
            {
                throw new InvalidOperationException("This operation can't be performed because this service object doesn't have an Id.");
            }
            // The conflictResolutionMode argument is ignored and the whole item is written over
            // its file, so anything changed in that file since this item was loaded is lost. EWS
            // sends only the changed properties and settles conflicts by the mode.
            Write();
        }

        /// <summary>
        /// Binds to an existing item of type <typeparamref name="T"/>.
        /// </summary>
        internal static T BindItem<T>(ExchangeService service, ItemId id) where T : Item
        {
            service.Trace("GetItem", id.UniqueId);
            string file = service.Store.FindItemFile(id);
            T item = file == null ? null : Load(service, file) as T;
            if (item == null)
            {
                throw new InvalidOperationException("The specified object was not found in the store.");
            }
            return item;
        }

        /// <summary>
        /// Reads the item kept in <paramref name="file"/>, as the type its class names.
        /// </summary>
        internal static Item Load(ExchangeService service, string file)
        {
            XmlDocument document = new XmlDocument();
            document.Load(file);
            string itemClass = "IPM.Note";
            foreach (XmlElement element in document.DocumentElement.SelectNodes("value[@name='ItemClass']"))
            {
                itemClass = element.InnerText;
            }
            Item item;
            if (itemClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase))
            {
                item = new Contact(service);
            }
            else if (itemClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase))
            {
                item = new Task(service);
            }
            else if (itemClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase))
            {
                item = new Appointment(service);
            }
            else
            {
                item = new EmailMessage(service);
            }
            foreach (XmlElement element in document.DocumentElement.ChildNodes)
            {
                string name = element.GetAttribute("name");
                switch (element.Name)
                {
                    case "value":
                        item.values[name] = element.InnerText;
                        break;
                    case "list":
                        foreach (XmlElement entry in element.ChildNodes)
                        {
                            item.List(name).Add(entry.InnerText);
                        }
                        break;
                    case "attachment":
                        item.Files.Add(new KeyValuePair<string, byte[]>(name, Convert.FromBase64String(element.InnerText)));
                        break;
                    case "mime":
                        item.mime = Convert.FromBase64String(element.InnerText);
                        break;
                }
            }
            item.path = file;
            item.Id = service.Store.ItemIdOf(file);
            return item;
        }

        private void Write()
        {
            OnSaving();
            if (Service.ImpersonatedUserId != null)
            {
                Set("LastModifiedName", Service.ImpersonatedUserId.Id);
            }
            using (XmlWriter writer = XmlWriter.Create(path, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("item");
                foreach (KeyValuePair<string, string> value in values)
                {
                    writer.WriteStartElement("value");
                    writer.WriteAttributeString("name", value.Key);
                    writer.WriteString(value.Value);
                    writer.WriteEndElement();
                }
                foreach (KeyValuePair<string, List<string>> list in lists)
                {
                    writer.WriteStartElement("list");
                    writer.WriteAttributeString("name", list.Key);
                    foreach (string entry in list.Value)
                    {
                        writer.WriteElementString("entry", entry);
                    }
                    writer.WriteEndElement();
                }
                foreach (KeyValuePair<string, byte[]> file in Files)
                {
                    writer.WriteStartElement("attachment");
                    writer.WriteAttributeString("name", file.Key);
                    writer.WriteString(Convert.ToBase64String(file.Value));
                    writer.WriteEndElement();
                }
                if (mime != null)
                {
                    writer.WriteElementString("mime", Convert.ToBase64String(mime));
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Builds the MIME form of an item whose MIME content was never set.
        /// </summary>
        internal virtual byte[] BuildMime()
        {
            return new byte[0];
        }

        /// <summary>
        /// Takes the properties that MIME content carries (subject and the like) from it.
        /// </summary>
        internal virtual void OnMimeContentSet(byte[] content)
        {
        }

        /// <summary>
        /// Fills the properties the server computes when an item is written.
        /// </summary>
        internal virtual void OnSaving()
        {
        }

        internal T Get<T>(string name, T defaultValue = default(T))
        {
            if (!values.TryGetValue(name, out string text))
            {
                return defaultValue;
            }
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type.IsEnum)
            {
                return (T)Enum.Parse(type, text);
            }
            if (type == typeof(DateTime))
            {
                return (T)(object)DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets a property; null or an empty string clears it.
        /// </summary>
        internal void Set<T>(string name, T value)
        {
            object boxed = value;
            if (boxed == null || boxed as string == "")
            {
                values.Remove(name);
            }
            else if (boxed is DateTime)
            {
                values[name] = ((DateTime)boxed).ToString("o", CultureInfo.InvariantCulture);
            }
            else
            {
                values[name] = Convert.ToString(boxed, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The live list of a multi-valued property.
        /// </summary>
        internal List<string> List(string name)
        {
            if (!lists.TryGetValue(name, out List<string> list))
            {
                list = new List<string>();
                lists[name] = list;
            }
            return list;
        }
    }

    /// <summary>
    /// Names an item by its unique id.
    /// </summary>
    public class ItemId
    {
        public ItemId(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public string UniqueId { get; private set; }

        public override string ToString()
        {
            return UniqueId;
        }
    }

    /// <summary>
    /// The MIME form of an item.
    /// </summary>
    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            // The characterSet argument is dropped; the EWS MimeContent keeps it in a CharacterSet
            // property, which this class lacks.
            Content = content;
        }

        public byte[] Content { get; private set; }
    }

    /// <summary>
    /// The text body of an item.
    /// </summary>
    public class MessageBody
    {
        public MessageBody(string text)
        {
            Text = text;
        }

        /// <summary>
        /// Text is internal and read-only here, whereas in EWS it is public and settable. The EWS
        /// class also carries a BodyType, which this class lacks, so every body here is treated as
        /// plain text.
        /// </summary>
        internal string Text { get; private set; }

        public static implicit operator MessageBody(string textBody)
        {
            return new MessageBody(textBody);
        }

        public override string ToString()
        {
            return Text ?? "";
        }
    }

    public enum MapiPropertyType
    {
        Integer,
        String
    }

    /// <summary>
    /// A MAPI property named by its tag.
    /// </summary>
    public class ExtendedPropertyDefinition : PropertyDefinitionBase
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            // The mapiType argument is ignored, and only the tag is kept; the EWS definition also
            // keeps the MAPI type and can name a property by set and name instead of by tag.
            Tag = tag;
        }

        internal int Tag { get; private set; }
    }

    public enum ConflictResolutionMode
    {
        AutoResolve
    }

    public enum Importance
    {
        Low,
        Normal,
        High
    }

    public enum Sensitivity
    {
        Normal
    }

    /// <summary>
    /// The answer for one item of <see cref="ExchangeService.BindToItems"/>; Item is null when it wasn't found.
    /// </summary>
    public class GetItemResponse
    {
        internal GetItemResponse(Item item)
        {
            Item = item;
        }

        public Item Item { get; private set; }
    }

    public class ServiceResponseCollection<TResponse> : IEnumerable<TResponse>
    {
        private readonly List<TResponse> responses;

        internal ServiceResponseCollection(List<TResponse> responses)
        {
            this.responses = responses;
        }

        public IEnumerator<TResponse> GetEnumerator()
        {
            return responses.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A list of strings kept in a multi-valued property of an item.
    /// </summary>
    public class StringList
    {
        private readonly List<string> entries;

        public StringList()
        {
            entries = new List<string>();
        }

        internal StringList(List<string> entries)
        {
            this.entries = entries;
        }

        public int Count
        {
            get { return entries.Count; }
        }

        public string this[int index]
        {
            get { return entries[index]; }
        }

        public void Add(string s)
        {
            entries.Add(s);
        }

        internal List<string> Entries
        {
            get { return entries; }
        }
    }
}
