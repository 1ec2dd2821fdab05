/*
 * Carries one message and its AlertMigrationCode severity from alert migration, along with the
 * message texts used to fill it.
 */
using ValteMex.Orion.Core.Models.Interfaces;
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
    [DataContract(Name = "AlertMigrationMessage")]
    public class AlertMigrationMessage
    {
        // watch out for double formating !!!
        public const string MsgDateTimeKindFieldConstWarning = "Migrated condition compares DateTime values of field and constant. Field in old alert was in Local time. Now all fields in new alerts are in Utc. Please check compared constant in new migrated alert. (Field='{0}' Constant='{1}')";
        /// <summary>
        /// Like the constant above, this one takes the two field names for {0} and {1}; format it
        /// once before storing it in Messsage.
        /// </summary>
        public const string MsgDateTimeKindFieldFieldWarning = "Migrated condition compares DateTime values of two fields. One field in old alert was in Local time and the other in Utc. Now both fields in alert are in Utc. Please check compared constant in new migrated alert. (Field1='{0}' Field2='{1}')";
        /// <summary>
        /// This and the remaining constants have no placeholders and can be stored as they are.
        /// </summary>
        public const string MsgC1QConditionMigratedAsSQL = "Migration of C1Query condition failed, condition migrated as Custom SQL.";
        public const string MsgMigrationFailed = "Alert migration failed. See log for more details.";
        public const string MsgGuidAlreadyExists = "Alert with same Guid ID already exists. It seems this alert was already migrated.";

        /// <summary>
        /// As a DataMember without a Name, the Messsage spelling is also the serialized name, so
        /// renaming the property changes the contract.
        /// </summary>
        [DataMember]
        public string Messsage { get; set; }
        [DataMember]
        public AlertMigrationCode Severity { get; set; }
        public AlertMigrationMessage(string messsage, AlertMigrationCode severity)
        {
            Messsage = messsage;
            Severity = severity;
        }
    }
}
