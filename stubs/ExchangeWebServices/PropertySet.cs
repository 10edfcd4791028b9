// Stand-in for the EWS Managed API property sets and schemas (Microsoft.Exchange.WebServices.Data, not
// served). The stand-in store always reads an item whole, so a property set holds nothing.

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Names one property of an item.
    /// </summary>
    public class PropertyDefinitionBase
    {
        internal PropertyDefinitionBase()
        {
        }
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
        /// <summary>
        /// Both constructors ignore their arguments and keep nothing, unlike the EWS Managed API,
        /// whose PropertySet records its base set and added properties so that a bind or load
        /// fetches only those.
        /// </summary>
        public PropertySet(BasePropertySet basePropertySet)
        {
        }

        public PropertySet(params PropertyDefinitionBase[] additionalProperties)
        {
        }
    }

    public static class ItemSchema
    {
        public static readonly PropertyDefinitionBase Id = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase Importance = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase IsReminderSet = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase ItemClass = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase LastModifiedName = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase MimeContent = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase ReminderDueBy = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase Subject = new PropertyDefinitionBase();
    }

    public static class TaskSchema
    {
        public static readonly PropertyDefinitionBase DueDate = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase Mileage = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase Owner = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase PercentComplete = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase StartDate = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase TotalWork = new PropertyDefinitionBase();
    }

    public static class AppointmentSchema
    {
        public static readonly PropertyDefinitionBase OptionalAttendees = new PropertyDefinitionBase();
        public static readonly PropertyDefinitionBase RequiredAttendees = new PropertyDefinitionBase();
    }
}
