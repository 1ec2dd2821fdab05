using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.SharedCredentials;

namespace ValteMex.Orion.Core.Models.Credentials
{
    /// <summary>
    /// Credentials that are used for communication with network devices over SNMP.
    /// This credential class is serializable and may be stored into database, shared
    /// between machines, etc.
    /// </summary>
    [DataContract(Name = "SnmpCredentials", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public abstract class SnmpCredentials : Credential, IOrderedCredential, ICredentialMatch
    {
		/// <summary>
		/// Gets the SNMP version associated with this configuration.
		/// </summary>
		public virtual SNMPVersion Version
		{
			// Computed rather than stored, and not a DataMember, so serialized data never carries
			// it. The base returns None, and a subclass keeps that value unless it overrides this
			// property.
			get { return SNMPVersion.None; }
		}

		/// <summary>
		/// Returns true if current credential matches <paramref name="otherCredential"/> credential.
		/// </summary>
		/// <param name="otherCredential">Credential to match.</param>
		/// <returns>True when credentials match. False otherwise.</returns>
		public abstract bool Match(Credential otherCredential);

        /// <summary>
        /// Gets or sets an integer argument used to obtain the order of this snmp credential
        /// relative to other SNMP credential of either the same or other notable version.
        /// </summary>
        public int Order { get; set; }
    }
}
