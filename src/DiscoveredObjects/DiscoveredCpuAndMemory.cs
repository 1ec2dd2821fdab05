/*
 * Describes a discovered CPU and memory resource of a node. It is never a root, it is listed as a
 * resource, and it counts as a child only of a DiscoveredNode whose NodeID equals ParentNodeId.
 * The icon path, tree display order 100 and technology polling key are constants.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DCM", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredCpuAndMemory : DiscoveredObjectBase, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder, IDiscoveredObjectWithTechnology
    {
        public DiscoveredCpuAndMemory()
        {
            ParentNodeId = 0;
        }

        /// <summary>
        /// The base copy constructor copies the inherited members; only ParentNodeId is added here.
        /// </summary>
        public DiscoveredCpuAndMemory(DiscoveredCpuAndMemory obj) : base(obj)
        {
            ParentNodeId = obj.ParentNodeId;
        }

        /// <summary>
        /// Serialized under the short name PID. The default 0 matches only a node whose NodeID is
        /// 0.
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
            // A parent that is not a DiscoveredNode, including null, fails the is-test and returns
            // false.
            return (parent is DiscoveredNode) && ((DiscoveredNode)parent).NodeID == ParentNodeId;
        }

        public override string DisplayName
        {
            get { return Resources.LIBCODE_MD0_02; }
        }

        public string Icon
        {
            get { return "/NetPerfmon/images/Volumes/RAM.gif"; }
        }

        public int DisplayOrder
        {
            get { return 100; }
        }

        public string TechnologyPollingID
        {
            get { return "Core.Node.CpuAndMemory"; }
        }
    }
}
