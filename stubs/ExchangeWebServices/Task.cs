// Stand-in for Microsoft.Exchange.WebServices.Data.Task (EWS Managed API, not served): a task whose
// MIME form is a message with its subject, body and attached files, built with MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum TaskStatus
    {
        NotStarted,
        InProgress,
        Completed,
        WaitingOnOthers,
        Deferred
    }

    /// <summary>
    /// A task.
    /// </summary>
    public class Task : Item
    {
        public Task(ExchangeService service) : base(service, "IPM.Task")
        {
        }

        public static Task Bind(ExchangeService service, ItemId id, PropertySet propertySet)
        {
            // The property set is ignored and the whole stored item is read, whereas in EWS a bind
            // loads only the properties that the set names.
            return BindItem<Task>(service, id);
        }

        public static Task Bind(ExchangeService service, ItemId id)
        {
            return BindItem<Task>(service, id);
        }

        public DateTime? StartDate
        {
            get { return Get<DateTime?>("StartDate"); }
            set { Set("StartDate", value); }
        }

        public DateTime? DueDate
        {
            get { return Get<DateTime?>("DueDate"); }
            set { Set("DueDate", value); }
        }

        public DateTime? CompleteDate
        {
            get { return Get<DateTime?>("CompleteDate"); }
            set { Set("CompleteDate", value); }
        }

        public int? TotalWork
        {
            get { return Get<int?>("TotalWork"); }
            set { Set("TotalWork", value); }
        }

        public int? ActualWork
        {
            get { return Get<int?>("ActualWork"); }
            set { Set("ActualWork", value); }
        }

        public double PercentComplete
        {
            get { return Get<double>("PercentComplete"); }
            set { Set("PercentComplete", value); }
        }

        public TaskStatus Status
        {
            get { return Get<TaskStatus>("Status"); }
            set { Set("Status", value); }
        }

        public StringList Companies
        {
            get { return new StringList(List("Companies")); }
        }

        public string Owner
        {
            get { return Get<string>("Owner"); }
        }

        public bool IsTeamTask
        {
            get { return Get<bool>("IsTeamTask"); }
        }

        public string BillingInformation
        {
            get { return Get<string>("BillingInformation"); }
            set { Set("BillingInformation", value); }
        }

        public string Mileage
        {
            get { return Get<string>("Mileage"); }
            set { Set("Mileage", value); }
        }

        public int ReminderMinutesBeforeStart
        {
            get { return Get<int>("ReminderMinutesBeforeStart"); }
            set { Set("ReminderMinutesBeforeStart", value); }
        }

        /// <summary>
        /// The recurrence pattern; the stand-in keeps none, so every task is a single one.
        /// </summary>
        public Recurrence Recurrence
        {
            get { return null; }
        }

        public AttachmentCollection Attachments
        {
            get { return new AttachmentCollection(this); }
        }

        internal override byte[] BuildMime()
        {
            MimeMessage message = new MimeMessage();
            message.Subject = Subject ?? "";
            BodyBuilder builder = new BodyBuilder { TextBody = Body.ToString() };
            foreach (KeyValuePair<string, byte[]> file in Files)
            {
                builder.Attachments.Add(file.Key, file.Value);
            }
            message.Body = builder.ToMessageBody();
            using (MemoryStream stream = new MemoryStream())
            {
                message.WriteTo(stream);
                return stream.ToArray();
            }
        }

        internal override void OnSaving()
        {
            if (Owner == null && Service.ImpersonatedUserId != null)
            {
                Set("Owner", Service.ImpersonatedUserId.Id);
            }
        }
    }

    /// <summary>
    /// The recurrence pattern of a task.
    /// </summary>
    public class Recurrence
    {
        public DateTime StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public int? NumberOfOccurrences { get; set; }
    }

    /// <summary>
    /// The files attached to an item.
    /// </summary>
    public class AttachmentCollection
    {
        private readonly Item owner;

        internal AttachmentCollection(Item owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Attaches the file at <paramref name="fileName"/>, under its own name (a Windows path's
        /// backslashes separate folders too).
        /// </summary>
        public void AddFileAttachment(string fileName)
        {
            // This stub returns nothing, unlike EWS, where AddFileAttachment returns the new
            // FileAttachment so its properties can be set.
            string name = fileName.Substring(fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            owner.Files.Add(new KeyValuePair<string, byte[]>(name, File.ReadAllBytes(fileName)));
        }
    }
}
