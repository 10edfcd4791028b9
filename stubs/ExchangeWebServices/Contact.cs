// Stand-in for Microsoft.Exchange.WebServices.Data.Contact (EWS Managed API, not served): a contact
// whose MIME form is a vCard 3.0 built from its properties, as Exchange hands contacts out.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum EmailAddressKey
    {
        EmailAddress1,
        EmailAddress2,
        EmailAddress3
    }

    public enum ImAddressKey
    {
        ImAddress1,
        ImAddress2,
        ImAddress3
    }

    public enum PhoneNumberKey
    {
        AssistantPhone,
        BusinessFax,
        BusinessPhone,
        BusinessPhone2,
        Callback,
        CarPhone,
        CompanyMainPhone,
        HomeFax,
        HomePhone,
        HomePhone2,
        MobilePhone,
        OtherFax,
        OtherTelephone,
        Pager,
        RadioPhone,
        Telex,
        TtyTddPhone
    }

    public enum PhysicalAddressKey
    {
        Business,
        Home,
        Other
    }

    public enum FileAsMapping
    {
        SurnameCommaGivenName,
        SurnameGivenNameMiddleSuffix
    }

    /// <summary>
    /// A contact.
    /// </summary>
    public class Contact : Item
    {
        /// <summary>
        /// The vCard line that carries each phone number.
        /// </summary>
        private static readonly KeyValuePair<PhoneNumberKey, string>[] PhoneLines =
        {
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.BusinessPhone, "TEL;TYPE=WORK"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.BusinessPhone2, "TEL;TYPE=WORK"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.HomePhone, "TEL;TYPE=HOME"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.HomePhone2, "TEL;TYPE=HOME"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.MobilePhone, "TEL;TYPE=CELL"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.BusinessFax, "TEL;TYPE=WORK,FAX"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.HomeFax, "TEL;TYPE=HOME,FAX"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.OtherFax, "TEL;TYPE=FAX"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.Pager, "TEL;TYPE=PAGER"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.CarPhone, "TEL;TYPE=CAR"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.OtherTelephone, "TEL;TYPE=VOICE"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.AssistantPhone, "X-MS-TEL;TYPE=ASSISTANT"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.TtyTddPhone, "X-MS-TEL;TYPE=TTYTDD"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.Callback, "X-MS-TEL;TYPE=CALLBACK"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.CompanyMainPhone, "X-MS-TEL;TYPE=COMPANY"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.RadioPhone, "X-MS-TEL;TYPE=RADIO"),
            new KeyValuePair<PhoneNumberKey, string>(PhoneNumberKey.Telex, "EMAIL;TYPE=TLX")
        };

        public Contact(ExchangeService service) : base(service, "IPM.Contact")
        {
        }

        public static Contact Bind(ExchangeService service, ItemId id, PropertySet propertySet)
        {
            // The propertySet argument is ignored in this stub, so every stored property is
            // loaded; EWS loads only the properties that the set names.
            return BindItem<Contact>(service, id);
        }

        public static Contact Bind(ExchangeService service, ItemId id)
        {
            return BindItem<Contact>(service, id);
        }

        public string Alias
        {
            get { return Get<string>("Alias"); }
        }

        public string DisplayName
        {
            get { return Get<string>("DisplayName"); }
            set { Set("DisplayName", value); }
        }

        public string GivenName
        {
            get { return Get<string>("GivenName"); }
            set { Set("GivenName", value); }
        }

        public string MiddleName
        {
            get { return Get<string>("MiddleName"); }
            set { Set("MiddleName", value); }
        }

        public string Surname
        {
            get { return Get<string>("Surname"); }
            set { Set("Surname", value); }
        }

        public string Generation
        {
            get { return Get<string>("Generation"); }
            set { Set("Generation", value); }
        }

        public string NickName
        {
            get { return Get<string>("NickName"); }
            set { Set("NickName", value); }
        }

        public string JobTitle
        {
            get { return Get<string>("JobTitle"); }
            set { Set("JobTitle", value); }
        }

        public string CompanyName
        {
            get { return Get<string>("CompanyName"); }
            set { Set("CompanyName", value); }
        }

        public string Department
        {
            get { return Get<string>("Department"); }
            set { Set("Department", value); }
        }

        public string Manager
        {
            get { return Get<string>("Manager"); }
            set { Set("Manager", value); }
        }

        public string AssistantName
        {
            get { return Get<string>("AssistantName"); }
            set { Set("AssistantName", value); }
        }

        public string SpouseName
        {
            get { return Get<string>("SpouseName"); }
            set { Set("SpouseName", value); }
        }

        public DateTime? Birthday
        {
            get { return Get<DateTime?>("Birthday"); }
            set { Set("Birthday", value); }
        }

        public DateTime? WeddingAnniversary
        {
            get { return Get<DateTime?>("WeddingAnniversary"); }
            set { Set("WeddingAnniversary", value); }
        }

        public FileAsMapping FileAsMapping
        {
            get { return Get<FileAsMapping>("FileAsMapping"); }
            set { Set("FileAsMapping", value); }
        }

        public StringList Companies
        {
            get { return new StringList(List("Companies")); }
            set
            {
                List("Companies").Clear();
                List("Companies").AddRange(value.Entries);
            }
        }

        public DictionaryProperty<EmailAddressKey> EmailAddresses
        {
            // Entries are plain strings in this stub, but in EWS this dictionary holds
            // EmailAddress objects, so code reading it gets a string where EWS gives an
            // EmailAddress.
            get { return new DictionaryProperty<EmailAddressKey>(this, "Email"); }
        }

        public DictionaryProperty<PhoneNumberKey> PhoneNumbers
        {
            get { return new DictionaryProperty<PhoneNumberKey>(this, "Phone"); }
        }

        public DictionaryProperty<ImAddressKey> ImAddresses
        {
            get { return new DictionaryProperty<ImAddressKey>(this, "Im"); }
        }

        public PhysicalAddressDictionary PhysicalAddresses
        {
            get { return new PhysicalAddressDictionary(this); }
        }

        public void SetContactPicture(byte[] content)
        {
            // EWS adds the picture as a file attachment marked as the contact photo, but this stub
            // keeps it as a base64 property that BuildMime turns into the PHOTO line, and Files is
            // left unchanged.
            Set("ContactPicture", Convert.ToBase64String(content));
        }

        internal override void OnSaving()
        {
            if (DisplayName == null)
            {
                DisplayName = ((GivenName ?? "") + " " + (Surname ?? "")).Trim();
            }
            Subject = DisplayName;
        }

        /// <summary>
        /// The contact as a vCard 3.0, one property a line.
        /// </summary>
        internal override byte[] BuildMime()
        {
            StringBuilder card = new StringBuilder();
            card.Append("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            card.Append("N:" + string.Join(";", Surname, GivenName, MiddleName, Get<string>("Ext.14917"), Generation) + "\r\n");
            AppendLine(card, "FN", DisplayName);
            if (CompanyName != null || Department != null)
            {
                card.Append("ORG:" + CompanyName + ";" + Department + "\r\n");
            }
            AppendLine(card, "TITLE", JobTitle);
            AppendLine(card, "NICKNAME", NickName);
            AppendLine(card, "NOTE", Body.ToString().Replace("\r\n", "\\n").Replace("\n", "\\n"));
            foreach (KeyValuePair<PhoneNumberKey, string> line in PhoneLines)
            {
                AppendLine(card, line.Value, PhoneNumbers[line.Key]);
            }
            AppendAddress(card, PhysicalAddressKey.Business, "WORK", Get<string>("Ext.14873"));
            AppendAddress(card, PhysicalAddressKey.Home, "HOME", null);
            AppendAddress(card, PhysicalAddressKey.Other, "POSTAL", null);
            foreach (EmailAddressKey key in new[] { EmailAddressKey.EmailAddress1, EmailAddressKey.EmailAddress2, EmailAddressKey.EmailAddress3 })
            {
                AppendLine(card, "EMAIL;TYPE=INTERNET", EmailAddresses[key]);
            }
            string[] ims = new[] { ImAddressKey.ImAddress1, ImAddressKey.ImAddress2, ImAddressKey.ImAddress3 }.Select(k => ImAddresses[k]).Where(a => a != null).ToArray();
            AppendLine(card, "X-MS-IMADDRESS", ims.Length == 0 ? null : string.Join(";", ims));
            AppendLine(card, "URL;TYPE=WORK", Get<string>("Ext.14929"));
            AppendLine(card, "URL;TYPE=HOME", Get<string>("Ext.14928"));
            AppendLine(card, "BDAY;VALUE=DATE", Birthday == null ? null : Birthday.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            AppendLine(card, "X-MS-ANNIVERSARY;VALUE=DATE", WeddingAnniversary == null ? null : WeddingAnniversary.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            AppendLine(card, "X-MS-MANAGER;TYPE=N", Manager);
            AppendLine(card, "X-MS-ASSISTANT;TYPE=N", AssistantName);
            AppendLine(card, "X-MS-SPOUSE;TYPE=N", SpouseName);
            string picture = Get<string>("ContactPicture");
            if (picture != null)
            {
                // Long values are folded: each further line of 74 characters starts with a space.
                card.Append("PHOTO;ENCODING=b;TYPE=JPEG:" + picture.Substring(0, Math.Min(picture.Length, 46)) + "\r\n");
                for (int i = 46; i < picture.Length; i += 74)
                {
                    card.Append(" " + picture.Substring(i, Math.Min(74, picture.Length - i)) + "\r\n");
                }
            }
            card.Append("END:VCARD\r\n");
            return Encoding.UTF8.GetBytes(card.ToString());
        }

        private static void AppendLine(StringBuilder card, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                card.Append(name + ":" + value + "\r\n");
            }
        }

        /// <summary>
        /// An ADR line (post office box; extended address; street; city; state; postal code; country)
        /// followed by its LABEL line.
        /// </summary>
        private void AppendAddress(StringBuilder card, PhysicalAddressKey key, string type, string extended)
        {
            PhysicalAddressEntry entry = PhysicalAddresses[key];
            string[] parts = { entry.Street, entry.City, entry.State, entry.PostalCode, entry.CountryOrRegion };
            if (parts.All(string.IsNullOrEmpty) && extended == null)
            {
                return;
            }
            card.Append("ADR;TYPE=" + type + ":;" + extended + ";" + string.Join(";", parts) + "\r\n");
            card.Append("LABEL;TYPE=" + type + ":" + string.Join(", ", parts.Where(p => !string.IsNullOrEmpty(p))) + "\r\n");
        }
    }

    /// <summary>
    /// A keyed set of text values of a contact (e-mail addresses, phone numbers, IM addresses).
    /// </summary>
    public class DictionaryProperty<TKey>
    {
        private readonly Item owner;
        private readonly string prefix;

        internal DictionaryProperty(Item owner, string prefix)
        {
            this.owner = owner;
            this.prefix = prefix;
        }

        public string this[TKey key]
        {
            get { return owner.Get<string>(prefix + "." + key); }
            set { owner.Set(prefix + "." + key, value); }
        }
    }

    /// <summary>
    /// A postal address of a contact.
    /// </summary>
    public class PhysicalAddressEntry
    {
        public string Street { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public string CountryOrRegion { get; set; }
    }

    /// <summary>
    /// The business, home and other addresses of a contact.
    /// </summary>
    public class PhysicalAddressDictionary
    {
        private readonly Item owner;

        internal PhysicalAddressDictionary(Item owner)
        {
            this.owner = owner;
        }

        public PhysicalAddressEntry this[PhysicalAddressKey key]
        {
            get
            {
                string prefix = "Address." + key + ".";
                // Each read builds a new entry from the stored fields, so changing a property of
                // the returned entry changes nothing in the contact, and only assigning a whole
                // entry through the setter stores it. EWS hands back the dictionary's own entry,
                // and changes made to that entry are tracked and saved.
                return new PhysicalAddressEntry
                {
                    Street = owner.Get<string>(prefix + "Street"),
                    City = owner.Get<string>(prefix + "City"),
                    State = owner.Get<string>(prefix + "State"),
                    PostalCode = owner.Get<string>(prefix + "PostalCode"),
                    CountryOrRegion = owner.Get<string>(prefix + "CountryOrRegion")
                };
            }
            set
            {
                string prefix = "Address." + key + ".";
                owner.Set(prefix + "Street", value.Street);
                owner.Set(prefix + "City", value.City);
                owner.Set(prefix + "State", value.State);
                owner.Set(prefix + "PostalCode", value.PostalCode);
                owner.Set(prefix + "CountryOrRegion", value.CountryOrRegion);
            }
        }
    }
}
