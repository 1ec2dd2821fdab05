/*
 * Describes a discovered poller: a poller type attached to a net object given by a type code and
 * an ID, with an optional own ID and profile ID. It never shows in the object tree: it is not a
 * root, not listed as a resource, and a child of nothing. DisplayName formats poller type, object
 * type and object ID through a localized resource string.
 */
using ValteMex.Orion.Core.Models.Interfaces;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	[DebuggerDisplay("DiscoveredPoller: {DisplayName}")]
	[DataContract(Name = "DP", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
	public class DiscoveredPoller : DiscoveredObjectBase
	{
		/// <summary>
		/// The values NetObjectType takes for nodes and volumes.
		/// </summary>
		public const string DiscoveredNodeNetObjectType = "N";
		public const string DiscoveredVolumeNetObjectType = "V";
        
		/// <summary>
		/// With EmitDefaultValue false, a null ID is left out of the serialized form.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public Int32? ID { get; set; }
        
		[DataMember(EmitDefaultValue = false, Name = "PID")]
		public Int32? ProfileID { get; set; }

        [DataMember(Name = "NID")]
		public Int32 NetObjectID { get; set; }

		[DataMember(Name = "OT")]
		public String NetObjectType { get; set; }

		[DataMember(Name = "PT")]
		public String PollerType { get; set; }

        public DiscoveredPoller()
        {
            ID = null;
            // ProfileID starts at 0, not null, so it is still written out even though
            // EmitDefaultValue is false.
            ProfileID = 0;
            NetObjectID = 0;
            NetObjectType = String.Empty;
            PollerType = String.Empty;
        }

        public DiscoveredPoller(DiscoveredPoller poller) : base(poller)
        {
            ID = poller.ID;
            ProfileID = poller.ProfileID;
            NetObjectID = poller.NetObjectID;
            NetObjectType = poller.NetObjectType;
            PollerType = poller.PollerType;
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
			get { return String.Format(Resources.LIBCODE_TM0_21, PollerType, NetObjectType, NetObjectID); }
		}

	}
}
