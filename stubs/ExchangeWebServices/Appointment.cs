// Stand-in for Microsoft.Exchange.WebServices.Data.Appointment (EWS Managed API, not served): a meeting
// kept as the iCalendar MIME it was given, with its required and optional attendees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// A calendar item.
    /// </summary>
    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service, "IPM.Appointment")
        {
        }

        public static Appointment Bind(ExchangeService service, ItemId id, PropertySet propertySet)
        {
            return BindItem<Appointment>(service, id);
        }

        public static Appointment Bind(ExchangeService service, ItemId id)
        {
            return BindItem<Appointment>(service, id);
        }

        public AttendeeCollection RequiredAttendees
        {
            get { return new AttendeeCollection(List("RequiredAttendees")); }
        }

        public AttendeeCollection OptionalAttendees
        {
            get { return new AttendeeCollection(List("OptionalAttendees")); }
        }

        internal override byte[] BuildMime()
        {
            return Encoding.UTF8.GetBytes("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nBEGIN:VEVENT\r\nSUMMARY:" + Subject + "\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
        }

        /// <summary>
        /// Takes the subject from the first SUMMARY line of the iCalendar.
        /// </summary>
        internal override void OnMimeContentSet(byte[] content)
        {
            using (StringReader reader = new StringReader(Encoding.UTF8.GetString(content)))
            {
                for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    if (line.StartsWith("SUMMARY", StringComparison.OrdinalIgnoreCase) && line.IndexOf(':') > 0)
                    {
                        Subject = line.Substring(line.IndexOf(':') + 1);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// An attendee of a meeting.
    /// </summary>
    public class Attendee
    {
        internal Attendee(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
    }

    /// <summary>
    /// The attendees of a meeting, by SMTP address.
    /// </summary>
    public class AttendeeCollection
    {
        private readonly List<string> addresses;

        internal AttendeeCollection(List<string> addresses)
        {
            this.addresses = addresses;
        }

        public int Count
        {
            get { return addresses.Count; }
        }

        public Attendee this[int index]
        {
            get { return new Attendee(addresses[index]); }
        }

        public Attendee Add(string smtpAddress)
        {
            addresses.Add(smtpAddress);
            return new Attendee(smtpAddress);
        }
    }
}
