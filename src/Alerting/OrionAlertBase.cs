using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.Actions;
using ValteMex.Orion.Core.Models.Alerting;

namespace ValteMex.Orion.Core.Models.Alerting
{
    [DataContract]
    public sealed class OrionAlertBase
    {
        [DataMember]
        public Int32? AlertID { get; set; }
        [DataMember]
        public Guid AlertRefID { get; set; }
        /// <summary>
        /// URI of the alert
        /// </summary>
        [DataMember]
        public string Uri { get; set; }
        /// <summary>
        /// The name of the alert.
        /// </summary>
        [DataMember]
        public String Name { get; set; }
        /// <summary>
        /// The description of the alert
        /// </summary>
        [DataMember]
        public String Description { get; set; }
        /// <summary>
        /// False if the alert is suppressed
        /// </summary>
        [DataMember]
        public Boolean Enabled { get; set; }
        /// <summary>
        /// The object type of objects that the alert triggers on
        /// </summary>
        [DataMember]
        public String ObjectType { get; set; }
        /// <summary>
        /// The frequency at which the trigger is tested
        /// </summary>
        [DataMember]
        public TimeSpan Frequency { get; set; }
        /// <summary>
        /// The condition on which the alert triggers.
        /// </summary>
        [DataMember]
        public AlertConditionShelve Trigger { get; set; }
        /// <summary>
        /// The sustained period for a trigger condition.
        /// </summary>
        [DataMember]
        public TimeSpan TriggerSustained { get; set; }
        /// <summary>
        /// The condition on which the alert resets.
        /// </summary>
        [DataMember]
        public AlertConditionShelve Reset { get; set; }
        /// <summary>
        /// The sustained period for a reset condition.
        /// </summary>
        [DataMember]
        public TimeSpan ResetSustained { get; set; }
        /// <summary>
        /// The condition on which this alert should be suppressed
        /// </summary>
        [DataMember]
        public AlertConditionShelve Suppression { get; set; }
        /// <summary>
        /// The latest notification settings, in a specified notifier-dependent format
        /// </summary>
        [DataMember]
        public NotificationSettings NotificationSetting { get; set; }
        /// <summary>
        /// FromReader does not fill this, and GetProperties does not emit it.
        /// </summary>
        [DataMember]
        public IEnumerable<ActionDefinition> TriggerActions { get; set; }
        [DataMember]
        public IEnumerable<ActionDefinition> ResetActions { get; set; }
        [DataMember]
        public Dictionary<string, object> CustomProperties { get; set; }

        #region packing / unpacking

        /// <summary>
        /// Builds an alert from the reader's current row, so the reader must already be positioned
        /// on a row. Uri is set only when the result set has a Uri column; otherwise it stays null.
        /// </summary>
        public static OrionAlertBase FromReader(
            IDataReader reader
        )
        {
            if (reader == null)
                throw new ArgumentNullException("reader");

            var alert = new OrionAlertBase();
            alert.AlertID = DatabaseFunctions.GetInt32(reader, "AlertID");
            alert.AlertRefID = DatabaseFunctions.GetGuid(reader, "AlertRefID");
            alert.Name = DatabaseFunctions.GetString(reader, "Name");
            alert.Description = DatabaseFunctions.GetString(reader, "Description");
            alert.ObjectType = DatabaseFunctions.GetString(reader, "ObjectType");
            alert.Enabled = DatabaseFunctions.GetBoolean(reader, "Enabled");
            // Durations are stored as whole seconds. For example, 300 gives a five-minute
            // Frequency.
            alert.Frequency = TimeSpan.FromSeconds(DatabaseFunctions.GetLong(reader, "Frequency"));
            alert.Trigger = AlertConditionShelve.FromXmlString(
                DatabaseFunctions.GetString(reader, "Trigger")
                );
            alert.TriggerSustained = TimeSpan.FromSeconds(DatabaseFunctions.GetLong(reader, "TriggerSustained"));
            alert.Reset = AlertConditionShelve.FromXmlString(
                DatabaseFunctions.GetString(reader, "Reset")
                );
            alert.ResetSustained = TimeSpan.FromSeconds(
                DatabaseFunctions.GetLong(reader, "ResetSustained"));
            alert.Suppression = AlertConditionShelve.FromXmlString(
                DatabaseFunctions.GetString(reader, "Suppression")
                );
            alert.NotificationSetting = new NotificationSettings
            {
                Enabled = DatabaseFunctions.GetBoolean(reader, "NotifyEnabled"),
                Settings = DatabaseFunctions.GetString(reader, "NotificationSettings", null)
            };

            // Uri is not in all the database tables, must be tested first
            int columnOrdinal = reader.GetSchemaTable().Columns["ColumnName"].Ordinal;
            // GetSchemaTable has one row per result column, and the ordinal above picks each row's
            // name cell. Equals is case-sensitive, so a column named "uri" is not matched.
            if (
                reader
                .GetSchemaTable()
                .Rows
                .Cast<DataRow>()
                .FirstOrDefault(n => n.ItemArray[columnOrdinal].Equals("Uri"))
                != null)
            {
                alert.Uri = DatabaseFunctions.GetString(reader, "Uri");
            }

            return alert;
        }

        /// <summary>
        /// Produces column-name/value pairs using the names FromReader reads. AlertID, Uri, the
        /// action lists and CustomProperties are left out. Trigger and NotificationSetting must be
        /// non-null, while Reset and Suppression may be null. Durations lose fractions: 90.7
        /// seconds is written as 90.
        /// </summary>
        public Dictionary<string, object> GetProperties()
        {
            return new Dictionary<string, object>
            {
                { "AlertRefID", AlertRefID },
                { "Name", Name },
                { "Description", Description },
                { "Enabled", Enabled },
                { "Frequency", (long)Frequency.TotalSeconds },
                { "ObjectType", ObjectType },

                { "Trigger", Trigger.ToXmlString() },
                { "TriggerSustained", (long)TriggerSustained.TotalSeconds },
                { "Reset", Reset == null ? null : Reset.ToXmlString() },
                { "ResetSustained", (long)ResetSustained.TotalSeconds },
                { "Suppression", Suppression == null ? null : Suppression.ToXmlString() },

                { "NotifyEnabled", NotificationSetting.Enabled },
                { "NotificationSettings", NotificationSetting.Settings }
            };
        }

        #endregion
    }
}
