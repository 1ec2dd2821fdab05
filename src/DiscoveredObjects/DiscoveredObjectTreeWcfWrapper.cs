/*
 * Carries a discovered-object tree as a data contract marked IsReference, so the wrapper is
 * serialized with reference identity. The constructor rejects a null tree, and the setter is
 * private.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;


namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	[Serializable]
	[DataContract(Name = "DiscoveredObjectTreeWcfWrapper", Namespace = "http://schemas.valtemex.com/2008/Orion",IsReference=true)]
	public class DiscoveredObjectTreeWcfWrapper
	{
		[DataMember]
		public DiscoveredObjectTree Tree { get; private set; }

		public DiscoveredObjectTreeWcfWrapper(DiscoveredObjectTree tree)
		{
			if (tree == null)
				throw new ArgumentNullException("tree");

			Tree = tree;
		}
	}
}
