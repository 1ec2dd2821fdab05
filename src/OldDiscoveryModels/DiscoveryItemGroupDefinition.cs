/*
 * Group wrapper specialized for scheduled-import groups that exposes the wrapped group's ID.
 * GroupID reads Group directly, so it throws while no group is set.
 */
using System;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
	[Serializable]
	public class DiscoveryItemGroupDefinition : DiscoveredObjectGroupWcf<IDiscoveredObjectGroupScheduledImport>
	{
		public Guid GroupID
		{
			get { return Group.ID; }
		}

		public DiscoveryItemGroupDefinition() {}
	}
}
