/*
 * XML-serializable data classes for alert definitions and the actions attached to them, shaped for
 * the XmlSerializer. An AlertDefinitionOldList is the root element AlertDefinitions, holding one
 * AlertDefinition element per AlertDefinitionOld. Each definition carries an AlertActions child
 * element whose AlertAction elements map to AlertAction objects. Every stored scalar value is a
 * plain XML attribute, and flags and times are kept as raw strings rather than parsed. A few
 * read-only properties marked XmlIgnore turn those strings and second counts into bool and
 * TimeSpan values on each read without storing anything.
 */
namespace ValteMex.Orion.Core.Models.Alerting
{
    using System;

    using ValteMex.Orion.Core.Models.Interfaces;

    /// <summary>
    /// Alert action
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("AlertAction")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class AlertAction
    {
        /// <summary>
        /// Identifier text kept exactly as read; no format or uniqueness check is made anywhere in
        /// this class, so duplicate or missing IDs pass through unchanged.
        /// </summary>
        private string actionDefIDField;

        /// <summary>
        /// Carries the same attribute name as AlertDefinitionOld.AlertDefID, but nothing in these
        /// classes ties an action to its definition; the value is whatever the XML holds, or null
        /// if the attribute is absent.
        /// </summary>
        private string alertDefIDField;

        /// <summary>
        /// Raw text of the TriggerAction attribute; code that needs a flag should read
        /// TriggerActionBool, which treats a null value as true.
        /// </summary>
        private string triggerActionField;

        /// <summary>
        /// Kept as text with no bool helper, so callers must interpret the value themselves; an
        /// absent attribute leaves it null.
        /// </summary>
        private string executeIfAcknowledgedField;

        /// <summary>
        /// As a byte the value is limited to 0 to 255: an attribute outside that range, or not a
        /// whole number, makes deserialization fail, and an absent attribute leaves 0.
        /// </summary>
        private byte timeOffsetField;

        /// <summary>
        /// Same byte range rules as TimeOffset; no TimeSpan conversion is offered for it, unlike
        /// the long interval values of AlertDefinitionOld.
        /// </summary>
        private byte repeatIntervalField;

        /// <summary>
        /// Start, end and day-of-week values are stored as unparsed strings; no parsing or format
        /// check is done on them in this class.
        /// </summary>
        private string startTimeField;

        private string endTimeField;

        private string dOWField;

        /// <summary>
        /// AlertActionsList does not sort by this value; its array keeps the order of the
        /// AlertAction elements in the XML, so any ordering by SortOrder must be applied by the
        /// reader.
        /// </summary>
        private byte sortOrderField;

        /// <summary>
        /// Free text for the kind of action; Target and Parameter1 to Parameter4 are generic text
        /// slots with no fixed meaning in this class.
        /// </summary>
        private string actionTypeField;

        private string titleField;

        private string targetField;

        private string parameter1Field;

        private string parameter2Field;

        private string parameter3Field;

        private string parameter4Field;

        /// <summary>
        /// Stored as an attribute like the rest; nothing here compares it with
        /// AlertDefinitionOld.ObjectType.
        /// </summary>
        private string netObjectTypeField;

        /// <summary>
        /// XmlIgnore keeps this derived flag out of the serialized XML, so only the TriggerAction
        /// text round-trips.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool TriggerActionBool
        {
            get
            {
                // A null TriggerAction becomes "true", so a missing attribute means the action
                // triggers; otherwise only a case-insensitive match passes: "TRUE" gives true,
                // while "false", "1" or "yes" give false.
                return (TriggerAction ?? "true").Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ActionDefID
        {
            // Each property here is a plain pass-through to its field; the XmlAttribute on it
            // makes the serializer write the value as an attribute of the AlertAction element, and
            // a null string is simply not written.
            get
            {
                return this.actionDefIDField;
            }
            set
            {
                this.actionDefIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlertDefID
        {
            get
            {
                return this.alertDefIDField;
            }
            set
            {
                this.alertDefIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TriggerAction
        {
            get
            {
                return this.triggerActionField;
            }
            set
            {
                this.triggerActionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExecuteIfAcknowledged
        {
            get
            {
                return this.executeIfAcknowledgedField;
            }
            set
            {
                this.executeIfAcknowledgedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte TimeOffset
        {
            get
            {
                return this.timeOffsetField;
            }
            set
            {
                this.timeOffsetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte RepeatInterval
        {
            get
            {
                return this.repeatIntervalField;
            }
            set
            {
                this.repeatIntervalField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StartTime
        {
            get
            {
                return this.startTimeField;
            }
            set
            {
                this.startTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EndTime
        {
            get
            {
                return this.endTimeField;
            }
            set
            {
                this.endTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DOW
        {
            get
            {
                return this.dOWField;
            }
            set
            {
                this.dOWField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte SortOrder
        {
            get
            {
                return this.sortOrderField;
            }
            set
            {
                this.sortOrderField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ActionType
        {
            get
            {
                return this.actionTypeField;
            }
            set
            {
                this.actionTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Target
        {
            get
            {
                return this.targetField;
            }
            set
            {
                this.targetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parameter1
        {
            get
            {
                return this.parameter1Field;
            }
            set
            {
                this.parameter1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parameter2
        {
            get
            {
                return this.parameter2Field;
            }
            set
            {
                this.parameter2Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parameter3
        {
            get
            {
                return this.parameter3Field;
            }
            set
            {
                this.parameter3Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Parameter4
        {
            get
            {
                return this.parameter4Field;
            }
            set
            {
                this.parameter4Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NetObjectType
        {
            get
            {
                return this.netObjectTypeField;
            }
            set
            {
                this.netObjectTypeField = value;
            }
        }
    }

    /// <summary>
    /// Alert definition
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("AlertDefinition")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class AlertDefinitionOld
    {
        /// <summary>
        /// Set only when the XML contains an AlertActions child element; readers should check both
        /// this list and its AlertAction array for null before iterating.
        /// </summary>
        private AlertActionsList alertActionsField;

        private string alertDefIDField;

        private string alertNameField;

        private string alertDescriptionField;

        /// <summary>
        /// Raw text of the Enabled attribute; EnabledBool reads null as true and any text other
        /// than a case-insensitive "true" as false.
        /// </summary>
        private string enabledField;

        private string startTimeField;

        private string endTimeField;

        private string dOWField;

        /// <summary>
        /// The trigger, reset and suppression queries each come as a pair of query text and design
        /// text; both are opaque strings here and are never parsed or compared.
        /// </summary>
        private string triggerQueryField;

        private string triggerQueryDesignField;

        private string resetQueryField;

        private string resetQueryDesignField;

        private string suppressionQueryField;

        private string suppressionQueryDesignField;

        /// <summary>
        /// A count of seconds, exposed as TimeSpan through TriggerSustainedTimeSpan; a missing
        /// attribute leaves 0, which converts to TimeSpan.Zero.
        /// </summary>
        private long triggerSustainedField;

        private long resetSustainedField;

        /// <summary>
        /// Time stamps such as LastExecuteTime, BlockUntil and LastErrorTime stay strings; nothing
        /// in this class converts them to DateTime.
        /// </summary>
        private string lastExecuteTimeField;

        /// <summary>
        /// Read as seconds by ExecuteIntervalTimeSpan: a value of 300 gives a five-minute interval.
        /// </summary>
        private long executeIntervalField;

        private string blockUntilField;

        /// <summary>
        /// A long like the interval fields, but with no TimeSpan helper, so its unit is left to
        /// callers.
        /// </summary>
        private long responseTimeField;

        private string lastErrorTimeField;

        private string lastErrorField;

        private string objectTypeField;

        /// <summary>
        /// Text with no bool helper, unlike Enabled and NotifyEnabled, so callers read and
        /// interpret the raw value.
        /// </summary>
        private string ignoreTimeoutField;

        [System.Xml.Serialization.XmlIgnore]
        public bool EnabledBool
        {
            get
            {
                // Same rule as AlertAction.TriggerActionBool: a missing Enabled attribute yields
                // true, "True" yields true, and any other text, such as "0", yields false.
                return (this.Enabled ?? "true").Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool NotifyEnabledBool
        {
            get
            {
                // Reads NotifyEnabled, whose backing field is declared further down; a definition
                // read from XML without that attribute counts as notify-enabled.
                return (this.NotifyEnabled ?? "true").Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan ExecuteIntervalTimeSpan
        {
            get
            {
                // Converted on every read, never cached: ExecuteInterval 90 gives 00:01:30, and a
                // value too large for TimeSpan makes TimeSpan.FromSeconds throw OverflowException.
                return TimeSpan.FromSeconds(this.ExecuteInterval);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan ResetSustainedTimeSpan
        {
            get
            {
                // ResetSustained 0, the value left when the attribute is missing, yields
                // TimeSpan.Zero; negative values are not rejected and give a negative span.
                return TimeSpan.FromSeconds(this.ResetSustained);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TriggerSustainedTimeSpan
        {
            get
            {
                // Example: TriggerSustained 120 gives a two-minute TimeSpan.
                return TimeSpan.FromSeconds(this.TriggerSustained);
            }
        }

        /// <remarks/>
        public AlertActionsList AlertActions
        {
            // Having no XmlAttribute, this property is written as a nested AlertActions element,
            // the only child element of a definition.
            get
            {
                return this.alertActionsField;
            }
            set
            {
                this.alertActionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlertDefID
        {
            get
            {
                return this.alertDefIDField;
            }
            set
            {
                this.alertDefIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlertName
        {
            get
            {
                return this.alertNameField;
            }
            set
            {
                this.alertNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AlertDescription
        {
            get
            {
                return this.alertDescriptionField;
            }
            set
            {
                this.alertDescriptionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                this.enabledField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string StartTime
        {
            get
            {
                return this.startTimeField;
            }
            set
            {
                this.startTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EndTime
        {
            get
            {
                return this.endTimeField;
            }
            set
            {
                this.endTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DOW
        {
            get
            {
                return this.dOWField;
            }
            set
            {
                this.dOWField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TriggerQuery
        {
            get
            {
                return this.triggerQueryField;
            }
            set
            {
                this.triggerQueryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TriggerQueryDesign
        {
            get
            {
                return this.triggerQueryDesignField;
            }
            set
            {
                this.triggerQueryDesignField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResetQuery
        {
            get
            {
                return this.resetQueryField;
            }
            set
            {
                this.resetQueryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResetQueryDesign
        {
            get
            {
                return this.resetQueryDesignField;
            }
            set
            {
                this.resetQueryDesignField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SuppressionQuery
        {
            get
            {
                return this.suppressionQueryField;
            }
            set
            {
                this.suppressionQueryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SuppressionQueryDesign
        {
            get
            {
                return this.suppressionQueryDesignField;
            }
            set
            {
                this.suppressionQueryDesignField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long TriggerSustained
        {
            get
            {
                return this.triggerSustainedField;
            }
            set
            {
                this.triggerSustainedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long ResetSustained
        {
            get
            {
                return this.resetSustainedField;
            }
            set
            {
                this.resetSustainedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastExecuteTime
        {
            get
            {
                return this.lastExecuteTimeField;
            }
            set
            {
                this.lastExecuteTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long ExecuteInterval
        {
            get
            {
                return this.executeIntervalField;
            }
            set
            {
                this.executeIntervalField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BlockUntil
        {
            get
            {
                return this.blockUntilField;
            }
            set
            {
                this.blockUntilField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long ResponseTime
        {
            get
            {
                return this.responseTimeField;
            }
            set
            {
                this.responseTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastErrorTime
        {
            get
            {
                return this.lastErrorTimeField;
            }
            set
            {
                this.lastErrorTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LastError
        {
            get
            {
                return this.lastErrorField;
            }
            set
            {
                this.lastErrorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ObjectType
        {
            get
            {
                return this.objectTypeField;
            }
            set
            {
                this.objectTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IgnoreTimeout
        {
            get
            {
                return this.ignoreTimeoutField;
            }
            set
            {
                this.ignoreTimeoutField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NotifyEnabled
        {
            get
            {
                return this.notifyEnabled;
            }
            set
            {
                this.notifyEnabled = value;
            }
        }

        /// <summary>
        /// Backing field declared after its property; the serializer works from the public
        /// properties, so its position has no effect on the XML.
        /// </summary>
        private string notifyEnabled;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NotificationSettings
        {
            get
            {
                return this.notificationSettings;
            }
            set
            {
                this.notificationSettings = value;
            }
        }

        /// <summary>
        /// Holds the NotificationSettings text as a single attribute value; its content is not
        /// parsed here.
        /// </summary>
        private string notificationSettings;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute("AlertDefinitions")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class AlertDefinitionOldList
    {

        /// <summary>
        /// Each entry comes from one AlertDefinition element directly under the root; XmlElement
        /// flattens the array so no extra wrapper element is written around the items.
        /// </summary>
        private AlertDefinitionOld[] alertDefinitionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AlertDefinition")]
        public AlertDefinitionOld[] AlertDefinition
        {
            get
            {
                return this.alertDefinitionField;
            }
            set
            {
                this.alertDefinitionField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute("AlertActions")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class AlertActionsList
    {
        /// <summary>
        /// XmlElement("AlertAction") makes each array item a repeated AlertAction element directly
        /// inside AlertActions, with no inner wrapper, kept in document order.
        /// </summary>
        private AlertAction[] alertActionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AlertAction")]
        public AlertAction[] AlertAction
        {
            get
            {
                return this.alertActionField;
            }
            set
            {
                this.alertActionField = value;
            }
        }
    }
}
