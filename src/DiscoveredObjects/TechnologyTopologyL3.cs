/*
 * Exported through MEF as an ITechnology. It declares layer-3 topology as a technology of
 * DiscoveredNode, with ID Topology.L3 and the same display text and icon as DiscoveredLayer3.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Export(typeof(ITechnology))]
    public class TechnologyTopologyL3 : TechnologyBase<DiscoveredNode>
    {
        public override string TechnologyID
        {
            get { return "Topology.L3"; }
        }

        public override string DisplayName
        {
            get { return Resources.LIBCODE_TM0_20; }
        }

        public override string Icon
        {
            get { return "/Orion/images/TopologyItems/icon_indirect.png"; }
        }
    }
}
