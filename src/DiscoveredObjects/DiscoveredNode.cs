/*
 * A network node found by discovery; it is the root of the discovered-object tree, since it is a
 * root, is listed as a resource and is never a child. It holds profile and discovery IDs, optional
 * IDs of a matching existing or ignored node, the SNMP version and credential, and system details.
 * The address is serialized through a private string member and parsed back on read, and optional
 * members are omitted when they hold their default. Features and volumes find their parent by
 * comparing their own parent ID with NodeID.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;


namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DN", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredNode : DiscoveredObjectBase
    {
		#region Serializable properties

        [DataMember(Name = "ID")]
        public int NodeID { get; set; }

        [DataMember(Name = "PID")]
        public int ProfileID { get; set; }

        [DataMember(Name = "ONID", EmitDefaultValue = false)]
        public int? OrionNodeId { get; set; }

        [DataMember(Name = "INID", EmitDefaultValue = false)]
        public int? IgnoredNodeId { get; set; }

        /// <summary>
        /// Excluded from XmlSerializer output; the data contract serializer reaches the address
        /// through the private ip member below.
        /// </summary>
        [XmlIgnore]
        public IPAddress IP { get; set; }

        /// <summary>
        /// The data contract serializer also writes private members marked DataMember. The getter
        /// formats the address with ToString, so IP must hold an address when the node is written.
        /// The setter uses IPAddress.Parse, which throws on text that is not an address.
        /// </summary>
        [DataMember(Name = "IP")]
        private string ip
        {
            get { return IP.ToString(); }
            set { IP = IPAddress.Parse(value); }
        }

        [DataMember(Name = "SV")]
        public Credentials.SNMPVersion SnmpVersion { get; set; }

        [DataMember(Name = "ST")]
        public DiscoveredNodeSubType SubType { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "CID")]
        public int? CredentialId { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "HN")]
        public string HostName { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "DNS")]
        public string DNS { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "OID")]
        public string SysObjectId { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "V")]
        public string Vendor { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "VI")]
        public string VendorIcon { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "M")]
        public string MachineType { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "SD")]
        public string SysDescription { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "SN")]
        public string SysName { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "L")]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "C")]
        public string Contact { get; set; }

        /// <summary>
        /// Because SysServices is a plain int, a value of 0 is left out when written and stays 0
        /// when read back.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "SS")]
        public int SysServices { get; set; }
        #endregion

		/// <summary>
		/// IP starts as IPAddress.None rather than null so that DisplayName and the ip member can
		/// format it. OrionNodeId and CredentialId start null and so are not written, and
		/// IgnoredNodeId keeps its default of null.
		/// </summary>
		public DiscoveredNode()
		{
            OrionNodeId = default(int?);
            ProfileID = 0;
            NodeID = 0;
            IP = IPAddress.None;
            SnmpVersion = Credentials.SNMPVersion.None;
            SubType = DiscoveredNodeSubType.None;
            CredentialId = default(int?);
            HostName = null;
            DNS = null;
            SysObjectId = null;
            Vendor = null;
            VendorIcon = null;
            MachineType = null;
            SysDescription = null;
            Location = null;
            Contact = null;
            SysServices = 0;
		}

        /// <summary>
        /// Copies every serialized property plus IsSelected; the IPAddress instance is shared with
        /// the source, not duplicated.
        /// </summary>
        public DiscoveredNode(DiscoveredNode node) : base(node)
        {
            ProfileID = node.ProfileID;
            OrionNodeId = node.OrionNodeId;
            IgnoredNodeId = node.IgnoredNodeId;
            NodeID = node.NodeID;
            IP = node.IP;
            HostName = node.HostName;
            DNS = node.DNS;
            SysObjectId = node.SysObjectId;
            Vendor = node.Vendor;
            VendorIcon = node.VendorIcon;
            MachineType = node.MachineType;
            SysDescription = node.SysDescription;
            IsSelected = node.IsSelected;
            CredentialId = node.CredentialId;
            SnmpVersion = node.SnmpVersion;
            SysName = node.SysName;
            SubType = node.SubType;
            Location = node.Location;
            Contact = node.Contact;
            SysServices = node.SysServices;
        }

		public override bool IsChildOf(IDiscoveredObject parent)
        {
            return false;
        }

        public override bool IsRootObject
	    {
	        get { return true; }
	    }

        public override bool IsListedAsResource
        {
            get { return true; }
        }

	    public override string DisplayName
	    {
            // Picks SysName, then HostName, then the IP text, treating whitespace-only names as
            // empty. For example, SysName "  " with HostName "core1" yields "core1". The chosen
            // name is returned untrimmed.
            get{if (!string.IsNullOrEmpty((SysName ?? String.Empty).Trim())) return SysName;
            if (!string.IsNullOrEmpty((HostName ?? String.Empty).Trim())) return HostName;
            return IP.ToString(); }
	    }

		public override string ToString()
		{
            // A null IP prints as the text of IPAddress.None instead of as empty.
            return string.Format("DiscoveredNode ProfileID: {0}, Discovered NodeID: {1}, IP: {2}, DNS: {3}, SysName: {4}", ProfileID, NodeID, IP ?? IPAddress.None, DNS, SysName);
		}
	}
}
