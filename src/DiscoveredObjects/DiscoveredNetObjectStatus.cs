/*
 * A discovered object that records the import status of one net object within a discovery profile.
 * It is never a root, never listed as a resource and claims no parent, so it stays outside the
 * parent-child tree that nodes, features and volumes form. Short data member names keep the
 * serialized form small.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;


namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	[Serializable]
    [DataContract(Name = "DNOS", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredNetObjectStatus : DiscoveredObjectBase
	{
		#region Serializable properties

		[DataMember(Name = "PID")]
		public int ProfileID { get; set; }

		[DataMember(Name = "NID")]
		public int NetObjectID { get; set; }

		[DataMember(Name = "OT")]
		public string NetObjectType { get; set; }

		[DataMember(Name = "IS")]
		public NetObjectStatus ImportStatus { get; set; }

		/// <summary>
		/// EmitDefaultValue false omits only null here; the default constructor sets 0, so a
		/// freshly built instance still writes MNID.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "MNID")]
		public int? ManagedNetObjectID { get; set; }
        #endregion

        public DiscoveredNetObjectStatus()
        {
            ProfileID = 0;
            NetObjectID = 0;
            NetObjectType = string.Empty;
            ImportStatus = NetObjectStatus.Nothing;
            ManagedNetObjectID = 0;
        }

        /// <summary>
        /// The base constructor copies the base state first, then each property declared here is
        /// copied from the source.
        /// </summary>
        public DiscoveredNetObjectStatus(DiscoveredNetObjectStatus status) : base(status)
		{
			ProfileID = status.ProfileID;
			NetObjectID = status.NetObjectID;
			NetObjectType = status.NetObjectType;
			ImportStatus = status.ImportStatus;
			ManagedNetObjectID = status.ManagedNetObjectID;
		}

		public override bool IsRootObject
		{
			get { return false; }
		}

		public override bool IsListedAsResource
		{
			get { return false; }
		}

		public override bool IsChildOf(IDiscoveredObject parent)
		{
			return false;
		}

        public override string DisplayName
        {
            // ImportStatus is a flags enum, so Enum.GetName returns null for a combined value such
            // as New|Changed (3), and the status part then formats as empty, e.g. "N:12 - ".
            get { return string.Format("{0}:{1} - {2}", NetObjectType, NetObjectID, Enum.GetName(typeof(NetObjectStatus), ImportStatus)); }
        }

		public override string ToString()
		{
		    // A null value prints as "unknown"; a default-constructed instance holds 0 and prints
		    // 0.
		    string managedNetObjectID = ManagedNetObjectID == null ? "unknown" : ManagedNetObjectID.ToString();
            return string.Format("ProfileID: {0}, NetObjectID: {1}, NetObjectType: {2}, ImportStatus: {3}, ManagedNetObjectID: {4}", ProfileID, NetObjectID, NetObjectType, ImportStatus, managedNetObjectID);
		}
	}
}
