/*
 * Groups discovered volumes under discovered nodes in the tree, with a display name supplied by
 * the caller. It has a fixed volume icon and display order 200, above the 100 used by the CPU and
 * memory and the layer-3 entries.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    [DataContract(Name = "DiscoveredVolumesGroup", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredVolumesGroup : DiscoveredObjectGroup<DiscoveredVolume, DiscoveredNode>, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder
    {
        public DiscoveredVolumesGroup(string displayName) : base(displayName)
        {
        }
        public override string Icon
        {
            get { return "/NetPerfmon/images/Volumes/Other.gif"; }
        }

        public int DisplayOrder
        {
            get { return 200;}
        }
    }
}
