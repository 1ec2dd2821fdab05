/*
 * An older discovery model of one volume. ID, type, status and description are fixed at
 * construction, and IsSelected can change. VolumeTypeDescription looks up localized text for the
 * type on each read. The copy constructor also carries IsSelected, which the four-argument
 * constructor leaves false.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Common.Snmp;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
	[Serializable]
	public class DiscoveryVolume
	{
        /// <summary>
		/// Volume id, usually representation of snmp index
		/// </summary>
        [DataMember]
        public int VolumeID { get; private set; }

		[DataMember]
		public VolumeType VolumeType { get; private set; }

		[DataMember]
		public DiscoveryVolumeStatus VolumeStatus { get; private set; }

		public string VolumeTypeDescription
		{
			get { return VolumeTypeHelper.GetLocalizedVolumeType(VolumeType); }
		}

		[DataMember]
		public string VolumeDescription { get; private set;}

		[DataMember]
		public bool IsSelected { get; set; }

        /// <summary>
        /// Kept private so outside code must supply the ID, type, description and status.
        /// </summary>
        private DiscoveryVolume()
        {}

        public DiscoveryVolume(int volumeID, VolumeType volumeType, string volumeDescription, DiscoveryVolumeStatus volumeStatus)
		{
            VolumeID = volumeID;
			VolumeType = volumeType;
			VolumeDescription = volumeDescription;
			VolumeStatus = volumeStatus;
		}

		public DiscoveryVolume(DiscoveryVolume volume)
		{
            VolumeID = volume.VolumeID;
			VolumeType = volume.VolumeType;
			VolumeDescription = volume.VolumeDescription;
			VolumeStatus = volume.VolumeStatus;
            IsSelected = volume.IsSelected;
		}
	}
}
