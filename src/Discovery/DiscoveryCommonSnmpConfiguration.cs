/*
 * SNMP settings shared by discovery: timeout, retry count, maximum replies, port and a preferred
 * protocol version, which defaults to SNMP2c.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Credentials;

namespace ValteMex.Orion.Core.Models.Discovery
{
    [Serializable]
    [DataContract(Name = "SnmpConfiguration",Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveryCommonSnmpConfiguration
    {
        [DataMember]
        public TimeSpan SnmpTimeout { get; set; }
        [DataMember]
        public int SnmpRetries { get; set; }
        [DataMember]
        public int MaxSnmpReplies { get; set; }
        [DataMember]
        public uint SnmpPort { get; set; }
        /// <summary>
        /// Optional in the contract; when the element is missing, the value set in
        /// OnDeserializingMethod remains.
        /// </summary>
        [DataMember(IsRequired = false)] 
        public SNMPVersion PreferredSnmpVersion { get; set; }
        
        public DiscoveryCommonSnmpConfiguration()
        {
            PreferredSnmpVersion = SNMPVersion.SNMP2c; // it will be overrided when deserializing 
        }

        /// <summary>
        /// DataContractSerializer runs no constructor, so this callback sets the SNMP2c default
        /// before members are read. A PreferredSnmpVersion present in the data then overwrites it.
        /// </summary>
        [OnDeserializing]
        internal void OnDeserializingMethod(StreamingContext context)
        {
            PreferredSnmpVersion = SNMPVersion.SNMP2c;
        }
    }
}
