/*
 * Holds one discovered node's identity and collected data for serialization: vendor and system
 * details, interface and volume lists, counts, statuses and item groups. The identity fields
 * (engine, profile and node ID, name, IP address) can be set only through the constructors. The
 * main constructor sets most strings to empty, both statuses to Nothing, the counts to zero and
 * ManagedNodeId to -1. The copy constructor copies the scalar fields but starts with empty
 * interface and volume lists, while Clone hands the whole copy to a helper.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;
using ValteMex.Common.Utility;
using ValteMex.Orion.Core.Models.Discovery;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    [Serializable]
    public class DiscoveryNode
    {
        [DataMember]
        public int EngineID { get; private set; }

        [DataMember]
        public int NodeID { get; private set; }

        [DataMember]
        public int ProfileID { get; private set; }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string VendorType { get; set; }

        [DataMember]
        public string MachineType { get; set; }

        [DataMember]
        public string VendorIcon { get; set; }

        [DataMember]
        public string OID { get; set; }

        [DataMember]
        public string IPAddress { get; private set; }

        [DataMember]
        public bool IsSelected { get; set; }

        [DataMember]
        public string SystemDescription { get; set; }

        [DataMember]
        public bool InterfacesVolumesLoaded { get; set; }

        [DataMember]
        public List<DiscoveryInterface> Interfaces { get; private set; }

        [DataMember]
        public List<DiscoveryVolume> Volumes { get; private set; }

        [DataMember]
        public int NewInterfacesCount { get; set; }

        [DataMember]
        public int NewVolumesCount { get; set; }

        [DataMember]
        public int TotalInterfacesCount { get; set; }

        [DataMember]
        public int TotalVolumesCount { get; set; }

        [DataMember]
        public DiscoveryNodeStatus NodeStatus { get; set; }

        [DataMember]
        public DiscoveryNodeStatus InputStatus { get; set; }

        [DataMember]
        public DateTime TimeStamp { get; set; }

        [DataMember]
        public int ManagedNodeId { get; set; }

        [DataMember]
        public List<DiscoveryItemGroup> Groups { get; set; }

        [DataMember]
        public DiscoveryResultBase NodeResult { get; set; }

        /// <summary>
        /// The private parameterless constructor leaves Interfaces, Volumes, Groups, NodeResult and
        /// all strings null.
        /// </summary>
        private DiscoveryNode() { }

        public DiscoveryNode(int engineID, int profileID, int nodeID, string name, string ipAddress)
        {
            EngineID = engineID;
            NodeID = nodeID;
            ProfileID = profileID;
            Name = name;
            IPAddress = ipAddress;
            VendorIcon = String.Empty;
            VendorType = String.Empty;
            MachineType = String.Empty;
            SystemDescription = String.Empty;
            NodeStatus = DiscoveryNodeStatus.Nothing;
            InputStatus = DiscoveryNodeStatus.Nothing;
            // TimeStamp starts at DateTime.MinValue, and OID is left null, unlike the other
            // strings.
            TimeStamp = DateTime.MinValue;
            NewInterfacesCount = 0;
            NewVolumesCount = 0;
            TotalInterfacesCount = 0;
            TotalVolumesCount = 0;
            ManagedNodeId = -1;
            InterfacesVolumesLoaded = false;
            Interfaces = new List<DiscoveryInterface>();
            Volumes = new List<DiscoveryVolume>();
            Groups = new List<DiscoveryItemGroup>();
            NodeResult = new DiscoveryResultBase();
        }

        public DiscoveryNode(DiscoveryNode node)
        {
            EngineID = node.EngineID;
            NodeID = node.NodeID;
            ProfileID = node.ProfileID;
            Name = node.Name;
            VendorType = node.VendorType;
            MachineType = node.MachineType;
            VendorIcon = node.VendorIcon;
            OID = node.OID;
            IPAddress = node.IPAddress;
            IsSelected = node.IsSelected;
            SystemDescription = node.SystemDescription;
            NodeStatus = node.NodeStatus;
            InputStatus = node.InputStatus;
            TimeStamp = node.TimeStamp;
            ManagedNodeId = node.ManagedNodeId;
            NewInterfacesCount = node.NewInterfacesCount;
            NewVolumesCount = node.NewVolumesCount;
            TotalInterfacesCount = node.TotalInterfacesCount;
            TotalVolumesCount = node.TotalVolumesCount;
            InterfacesVolumesLoaded = node.InterfacesVolumesLoaded;
            // Interfaces and Volumes are not copied, so the copy starts with empty lists even when
            // the source has items. InterfacesVolumesLoaded and the four counts above are still
            // copied as they are.
            Interfaces = new List<DiscoveryInterface>();
            Volumes = new List<DiscoveryVolume>();
            // Groups is a new list holding the same group objects: adding a group to one node does
            // not affect the other, but edits to a shared group show in both. This line throws
            // ArgumentNullException if the source's Groups is null. NodeResult below shares the
            // same reference.
            Groups = new List<DiscoveryItemGroup>(node.Groups);
            NodeResult = node.NodeResult;
        }

        public DiscoveryNode Clone()
        {
            // Unlike the copy constructor, this delegates the entire copy to
            // ObjectHelper.CreateClone and casts the result back.
            return (DiscoveryNode) ObjectHelper.CreateClone(this);
        }

        public override string ToString()
        {
            // Only NodeID appears in the text, e.g. NodeId=42.
            return String.Format("NodeId={0}", NodeID);
        }

        public DiscoveryItemGroup GetGroup(Guid id)
        {
            // First throws InvalidOperationException when no group has this id; if ids repeat, the
            // earliest match in Groups is returned.
            return Groups.First(n => n.GroupID == id);
        }
    }
}
