using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;
using RES = ValteMex.Orion.Core.Strings.Resources;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	/// <summary>
	/// Represents list of VLANs
	/// </summary>
	[DataContract(Name = "DVLAN", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class DiscoveredVLANs : DiscoveredObjectBase, IDiscoveredObjectWithIcon,
							    IDiscoveredObjectTreeOrder, IDiscoveredObjectWithTechnology
	{
		/// <summary>
		/// Represents parent node id
		/// </summary>
		[DataMember(Name = "PID")]
		public int ParentNodeId { get; set; }

		/// <summary>
		/// Represents list of VLANS
		/// </summary>
		[DataMember(Name = "V")]
		public List<VLANItem> VlanItems { get; set; }

		/// <summary>
		/// Represents port map related to VLANs
		/// </summary>
		[DataMember(Name = "P")]
		public List<PortMapItem> PortMapItems { get; set; }

		/// <summary>
		/// Not a DataMember, so DataContract round trips do not carry it. It starts false, and only
		/// ShowVlanLine sets it.
		/// </summary>
		private bool _isListedAsResource;

		/// <summary>
		/// Creates a new instance
		/// </summary>
		public DiscoveredVLANs()
		{
			// Both lists start empty so callers can add without null checks.
			VlanItems = new List<VLANItem>();
			PortMapItems = new List<PortMapItem>();
			_isListedAsResource = false;
		}

		/// <summary>
		/// Creates a copy of <paramref name="v"/>
		/// </summary>
		/// <param name="v">source to copy</param>
		public DiscoveredVLANs(DiscoveredVLANs v)
			: base(v)
		{
			ParentNodeId = v.ParentNodeId;
			// Items are cloned one by one, so editing an item in the copy never changes the
			// source. Both lists of the source must be non-null.
			VlanItems = new List<VLANItem>(v.VlanItems.Select(i => (VLANItem)i.Clone()));
			PortMapItems = new List<PortMapItem>(v.PortMapItems.Select(i => (PortMapItem)i.Clone()));

			// The resource flag is deliberately not copied; a copy stays unlisted until
			// ShowVlanLine is called on it.
			_isListedAsResource = false;
		}


		/// <summary>
		/// Determines whether this instance is root object for creating tree.
		/// </summary>
		/// <value><c>true</c> if this instance is root object; otherwise, <c>false</c>.</value>
		public override bool IsRootObject
		{
			get { return false; }
		}

		/// <summary>
		/// Determines whether [is listed as resource].
		/// </summary>
		/// <value><c>true</c> if [is listed as resource]; otherwise, <c>false</c>.</value>
		public override bool IsListedAsResource
		{
			get { return _isListedAsResource; }
		}

		/// <summary>
		/// Determines whether [is child of] [the specified parent].
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <returns>
		/// 	<c>true</c> if [is child of] [the specified parent]; otherwise, <c>false</c>.
		/// </returns>
		public override bool IsChildOf(IDiscoveredObject parent)
		{
			// Only a DiscoveredNode whose NodeID equals ParentNodeId counts as the parent. Any
			// other type, or null, gives false.
			return parent is DiscoveredNode && (parent as DiscoveredNode).NodeID == ParentNodeId;
		}

		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value>The display name.</value>
		public override string DisplayName
		{
			// This is the same resource string that TechnologyTopologyVlan uses as its display
			// name.
			get { return RES.LIBCODE_PS1_1; }
		}

		/// <summary>
		/// Gets the icon URL.
		/// </summary>
		/// <value>The icon.</value>
		public string Icon
		{
			get { return "/Orion/images/TopologyItems/icon_vlan.png"; }
		}

		/// <summary>
		/// Gets the display order.
		/// </summary>
		/// <value>The display order.</value>
		public int DisplayOrder
		{
			// Fixed position used when the tree is ordered.
			get { return 100; }
		}

		/// <summary>
		/// If VLAN line is supported show all discovered VLANs
		/// </summary>
		public void ShowVlanLine()
		{
			// This flag is one-way: nothing in this class sets it back to false.
			_isListedAsResource = true;
		}


		#region Implementation IDiscoveredObjectWithTechnology

		/// <summary>
		/// Gets the technology polling ID.
		/// </summary>
		/// <value>The technology polling ID.</value>
		public string TechnologyPollingID
		{
			// This differs from the TechnologyID "Topology.Vlan". Group matching compares polling
			// IDs by exact string, so a group must list "Core.Topology.Vlan" to include this
			// object.
			get { return "Core.Topology.Vlan"; }
		}

		#endregion
	}

	/// <summary>
	/// Represents VLAN
	/// </summary>
	[DataContract(Name = "VI", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class VLANItem : ICloneable
	{
		/// <summary>
		/// VLAN ID
		/// </summary>
		[DataMember(Name = "ID")]
		public int Id { get; set; }

		/// <summary>
		/// VLAN name
		/// </summary>
		[DataMember(Name = "N", EmitDefaultValue = false)]
		public string Name { get; set; }

		#region Implementation of ICloneable

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			// Both fields are immutable values, so a field-by-field copy is independent of the
			// original.
			return new VLANItem
			{
				Id = Id,
				Name = Name
			};
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// true if the specified object  is equal to the current object; otherwise, false.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param>
		public override bool Equals(object obj)
		{
			// Requires an exact type match, so an instance of a derived type never counts as
			// equal, even with the same Id and Name.
			if (obj.GetType() != typeof(VLANItem))
				return false;
			var tmp = obj as VLANItem;
			// Name compares by ordinal value, and two null names count as equal.
			return tmp.Id == Id && tmp.Name == Name;
		}

		#endregion
	}

	/// <summary>
	/// Represents port map item
	/// </summary>
	[DataContract(Name = "PMI", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class PortMapItem : ICloneable
	{
		/// <summary>
		/// Represents VLAN ID
		/// </summary>
		[DataMember(Name = "VID")]
		public int VlanId { get; set; }

		/// <summary>
		/// represents interface index
		/// </summary>
		[DataMember(Name = "IFID")]
		public int InterfaceIndex { get; set; }

		/// <summary>
		/// Represents port type
		/// </summary>
		[DataMember(Name = "PT")]
		public VlanPortType PortType { get; set; }

		#region Implementation of ICloneable

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			// All three fields are value types, so the copy shares nothing with the original.
			return new PortMapItem
			{
				VlanId = VlanId,
				InterfaceIndex = InterfaceIndex,
				PortType = PortType
			};
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// true if the specified object  is equal to the current object; otherwise, false.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param>
		public override bool Equals(object obj)
		{
			// Requires an exact type match; derived types never count as equal.
			if (obj.GetType() != typeof(PortMapItem))
				return false;
			var tmp = obj as PortMapItem;
			return tmp.VlanId == VlanId && tmp.InterfaceIndex == InterfaceIndex && tmp.PortType == PortType;
		}

		#endregion
	}
}
