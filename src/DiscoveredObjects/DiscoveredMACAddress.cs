using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	/// <summary>
	/// Represents discovered MAC address
	/// </summary>
	[DataContract(Name = "DM", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[Serializable]
	public class DiscoveredMACAddress : DiscoveredObjectBase
    {
		/// <summary>
		/// discovered node id
		/// </summary>
		[DataMember(Name = "NID")]
        public int DiscoveredNodeID { get; set; }

		/// <summary>
		/// MAC address
		/// </summary>
		[DataMember(Name = "MA")]
        public string MACAddress { get; set; }

		/// <summary>
		/// Initializes a new instance
		/// </summary>
        public DiscoveredMACAddress()
        {
            DiscoveredNodeID = 0;
            MACAddress = string.Empty;
            // New addresses start selected; the copy constructor keeps the source's choice.
            IsSelected = true;
        }

		/// <summary>
		/// Creates a copy of <paramref name="macAddress"/>
		/// </summary>
		/// <param name="macAddress">Source to copy</param>
        public DiscoveredMACAddress(DiscoveredMACAddress macAddress)
            : base(macAddress)
		{
			DiscoveredNodeID = macAddress.DiscoveredNodeID;
			MACAddress = macAddress.MACAddress;
			IsSelected = macAddress.IsSelected;
		}

        /// <summary>
        /// Determines if the MAC address is child of the parent
        /// </summary>
        /// <param name="parent">Parent to check</param>
        /// <returns>True if the parameter is the parent of the instance; false otherwise</returns>
        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // A null parent or one that is not a DiscoveredNode is never a parent.
            var discoveredNode = parent as DiscoveredNode;
            if (discoveredNode == null)
            {
                return false;
            }
            // Matches on NodeID only, so a fresh address with DiscoveredNodeID 0 matches any node
            // whose NodeID is 0.
            return discoveredNode.NodeID == DiscoveredNodeID;
        }

        /// <summary>
        /// Returns false because the MAC address is not a root object
        /// </summary>
        public override bool IsRootObject
        {
            get { return false; }
        }

        /// <summary>
        /// Return false because the MAC address is not listed as a resource in Orion
        /// </summary>
        public override bool IsListedAsResource
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the the MAC address
        /// </summary>
        /// <value>
        /// The the MAC address
        /// </value>
        public override string DisplayName
        {
            // Shows the raw address text, which is empty for a new instance; no formatting is
            // applied.
            get { return this.MACAddress; }
        }
	}
}
