/*
 * A storage volume found on a discovered node and identified by its index on that node. It is
 * listed as a resource, is never a root, and is a child of the DiscoveredNode whose NodeID equals
 * DiscoveredNodeID. Its display name is the description, and its icon path comes from the volume
 * type.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Common.Snmp;
using ValteMex.Orion.Core.Models.Interfaces;


namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DV", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredVolume : DiscoveredObjectBase, IDiscoveredObjectWithIcon
	{
		#region Serializable properties
		
		[DataMember(Name = "NID")]
		public int DiscoveredNodeID { get; set; }

		[DataMember(Name = "I")]
		public int VolumeIndex { get; set; }

		[DataMember(Name = "T")]
		public VolumeType VolumeType { get; set; }

		[DataMember(Name = "D")]
		public string VolumeDescription { get; set; }

		#endregion

		public DiscoveredVolume()
		{
			DiscoveredNodeID = 0;
			VolumeIndex = 0;
			VolumeType = VolumeType.Unknown;
			VolumeDescription = string.Empty;
			// A new volume starts selected.
			IsSelected = true;
		}

        public DiscoveredVolume(DiscoveredVolume volume) : base(volume)
		{
			DiscoveredNodeID = volume.DiscoveredNodeID;
			VolumeIndex = volume.VolumeIndex;
			VolumeType = volume.VolumeType;
			VolumeDescription = volume.VolumeDescription;
			// The source is also passed to the base constructor; IsSelected is then copied again
			// here.
			IsSelected = volume.IsSelected;
		}

        public override bool IsChildOf(IDiscoveredObject parent)
        {
            var node = parent as DiscoveredNode;
            return node != null
                   && node.NodeID == DiscoveredNodeID;
        }

        public override bool IsRootObject
        {
            get { return false; }
        }

        public override bool IsListedAsResource
        {
            get { return true; }
        }

	    #region IDiscoveredObjectWithIcon Members

        public override string DisplayName
        {
            get { return VolumeDescription; }
        }

        public string Icon
        {
            // The enum name becomes the file name; for example, VolumeType.Unknown gives
            // Unknown.gif in the volume images folder.
            get { return string.Format("/NetPerfmon/images/Volumes/{0}.gif", VolumeType); }
        }

        #endregion
    }
}
