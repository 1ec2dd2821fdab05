/*
 * A serializable pair of an on/off flag and a free-form settings string for notifications.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
    [DataContract]
    public class NotificationSettings
    {
        [DataMember]
        public bool Enabled { get; set; }
        [DataMember]
        public string Settings { get; set; }
    }
}
