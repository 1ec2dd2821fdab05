/*
 * Describes a discovered layer-3 topology resource of a node, built like the CPU and memory entry.
 * It is never a root, it is listed as a resource, and it is a child only of the DiscoveredNode
 * whose NodeID equals ParentNodeId. The icon, display order 100 and polling key are constants.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "L3", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredLayer3 : DiscoveredObjectBase, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder, IDiscoveredObjectWithTechnology
    {
        public DiscoveredLayer3()
        {
            ParentNodeId = 0;
        }

        public DiscoveredLayer3(DiscoveredLayer3 obj) : base(obj)
        {
            ParentNodeId = obj.ParentNodeId;
        }

        /// <summary>
        /// Serialized as PID; the default constructor leaves it at 0.
        /// </summary>
        [DataMember(Name = "PID")]
        public Int32 ParentNodeId { get; set; }
        
        public override bool IsRootObject
        {
            get { return false; }
        }

        public override bool IsListedAsResource
        {
            get { return true; }
        }

        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // A null or non-node parent fails the is-test, so the cast never runs on it.
            return (parent is DiscoveredNode) && ((DiscoveredNode)parent).NodeID == ParentNodeId;
        }

        public override string DisplayName
        {
            // Uses the same display resource and icon as TechnologyTopologyL3.
            get { return Resources.LIBCODE_TM0_20; }
        }

        public string Icon
        {
            get { return "/Orion/images/TopologyItems/icon_indirect.png"; }
        }

        public int DisplayOrder
        {
            get { return 100; }
        }

        public string TechnologyPollingID
        {
            get { return "Core.Topology.L3"; }
        }
    }
}
