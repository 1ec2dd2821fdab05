/*
 * Serializable record pairing a group GUID with a total count and a new count.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    [Serializable]
    public class DiscoveryItemGroup
    {
        public DiscoveryItemGroup()
        {
        }

        [DataMember]
        public System.Guid GroupID { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public int NewCount { get; set; }
    }
}
