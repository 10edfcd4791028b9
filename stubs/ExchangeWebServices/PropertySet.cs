// Stand-in for the EWS Managed API property sets and schemas (Microsoft.Exchange.WebServices.Data, not
// served). The stand-in store always reads an item whole, so a property set only names what is asked for.
using System.Collections.Generic;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Names one property of an item.
    /// </summary>
    public class PropertyDefinitionBase
    {
        internal PropertyDefinitionBase(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
    }

    public enum BasePropertySet
    {
        FirstClassProperties
    }

    /// <summary>
    /// The properties a request asks for.
    /// </summary>
    public class PropertySet
    {
        private readonly List<PropertyDefinitionBase> properties = new List<PropertyDefinitionBase>();

        public PropertySet(BasePropertySet basePropertySet)
        {
            BasePropertySet = basePropertySet;
        }

        public PropertySet(params PropertyDefinitionBase[] additionalProperties)
        {
            properties.AddRange(additionalProperties);
        }

        internal BasePropertySet? BasePropertySet { get; private set; }

        internal IList<PropertyDefinitionBase> Properties
        {
            get { return properties; }
        }
    }

    public static class ItemSchema
    {
        public static readonly PropertyDefinitionBase Id = new PropertyDefinitionBase("Id");
        public static readonly PropertyDefinitionBase Importance = new PropertyDefinitionBase("Importance");
        public static readonly PropertyDefinitionBase IsReminderSet = new PropertyDefinitionBase("IsReminderSet");
        public static readonly PropertyDefinitionBase ItemClass = new PropertyDefinitionBase("ItemClass");
        public static readonly PropertyDefinitionBase LastModifiedName = new PropertyDefinitionBase("LastModifiedName");
        public static readonly PropertyDefinitionBase MimeContent = new PropertyDefinitionBase("MimeContent");
        public static readonly PropertyDefinitionBase ReminderDueBy = new PropertyDefinitionBase("ReminderDueBy");
        public static readonly PropertyDefinitionBase Subject = new PropertyDefinitionBase("Subject");
    }

    public static class TaskSchema
    {
        public static readonly PropertyDefinitionBase DueDate = new PropertyDefinitionBase("DueDate");
        public static readonly PropertyDefinitionBase Mileage = new PropertyDefinitionBase("Mileage");
        public static readonly PropertyDefinitionBase Owner = new PropertyDefinitionBase("Owner");
        public static readonly PropertyDefinitionBase PercentComplete = new PropertyDefinitionBase("PercentComplete");
        public static readonly PropertyDefinitionBase StartDate = new PropertyDefinitionBase("StartDate");
        public static readonly PropertyDefinitionBase TotalWork = new PropertyDefinitionBase("TotalWork");
    }

    public static class AppointmentSchema
    {
        public static readonly PropertyDefinitionBase OptionalAttendees = new PropertyDefinitionBase("OptionalAttendees");
        public static readonly PropertyDefinitionBase RequiredAttendees = new PropertyDefinitionBase("RequiredAttendees");
    }
}
