/*
 * An SNMP v2c credential whose only own secret is the community string. Version is fixed to
 * SNMP2c, and the default constructor starts the community as empty rather than null.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ValteMex.Common;
using ValteMex.Orion.Core.SharedCredentials;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.Credentials
{
    [Serializable]
    [DataContract(Name = "SnmpCredentialsV2", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class SnmpCredentialsV2 : SnmpCredentials
    {
        [DataMember, CredentialProperty]
        public string Community { get; set; }

        public override SNMPVersion Version
        {
            get
            {
                return SNMPVersion.SNMP2c;
            }
        }

        public SnmpCredentialsV2()
        {
            Community = String.Empty;
        }

        /// <summary>
        /// src must not be null; CopyFrom brings over the base members, and then the community is
        /// copied.
        /// </summary>
        public SnmpCredentialsV2(SnmpCredentialsV2 src)
        {
            CopyFrom(src);
            Community = src.Community;
        }

        /// <summary>
        /// Matches only another SnmpCredentialsV2, or a subclass of it, with an equal community
        /// string under ordinal comparison; Name and the other base members play no part.
        /// </summary>
        public override bool Match(Credential otherCredential)
        {
            if (otherCredential == null) return false;
            if (!(otherCredential is SnmpCredentialsV2)) return false;
            return string.Equals(Community, ((SnmpCredentialsV2)otherCredential).Community);
        }
    }
}
