/*
 * Declares a node technology that is exported for MEF composition as ITechnology, with a fixed
 * identifier, a localized display name and a fixed icon path. As a group with a selection mode, it
 * reports Single mode while also reporting selection as disabled.
 */
using System;
using System.ComponentModel.Composition;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Export(typeof(ITechnology))]
	public class TechnologyNodeStatusResponseTime : TechnologyBase<DiscoveredNode>, IDiscoveredObjectGroupWithSelectionMode
	{
		public override string TechnologyID { get { return "Node.StatusResponseTime"; } }
		public override string DisplayName { get { return Resources.LIBCODE_ET0_01; } }
        public override string Icon { get { return "/Orion/images/Status_ListResources_16x16_b.png"; } }
        
		/// <summary>
		/// Selection is reported as disabled even though SelectionMode below still returns Single.
		/// </summary>
		public bool SelectionDisabled { get { return true; } }
		public GroupSelectionMode SelectionMode { get { return GroupSelectionMode.Single; } }
	}
}
