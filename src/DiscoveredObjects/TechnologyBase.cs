/*
 * Abstract base for technology discovery descriptors. Subclasses supply the ID and display name,
 * the parent type comes from the generic argument, and the target entity, icon and tree order have
 * defaults that can be overridden.
 */
using System;
using ValteMex.Orion.Core.Models.Interfaces;


namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	public abstract class TechnologyBase<ParentObject> : ITechnologyDiscovery
	{
		protected TechnologyBase() {}

		public abstract string TechnologyID { get; }

		public virtual string TargetEntity { get { return "Orion.Nodes"; } }
		
		public Type ParentType { get { return typeof (ParentObject); } }
		
		public abstract string DisplayName { get; }

		public virtual string Icon { get { return string.Empty; } }

		public virtual int TreeOrder { get { return 100; } }
	}
}
