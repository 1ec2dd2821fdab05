/*
 * Holds an alert condition's type key, object type and configuration text, and converts the whole
 * object to and from an XML string through SerializationHelper.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Models.Alerting
{
    [DataContract]
    public sealed class AlertConditionShelve
    {
        [DataMember]
        public string ConditionTypeID { get; set; }
        [DataMember]
        public string ObjectType { get; set; }
        [DataMember]
        public string Configuration { get; set; }

        public static AlertConditionShelve FromXmlString(string data)
        {
            // Null or empty input returns null instead of reaching the deserializer.
            if (string.IsNullOrEmpty(data)) return null;

            return SerializationHelper.FromXmlString<AlertConditionShelve>(data);
        }

        public string ToXmlString()
        {
            return SerializationHelper.ToXmlString(this);
        }
    }
}
