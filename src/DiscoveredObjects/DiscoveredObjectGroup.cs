/*
 * Represents a named, non-root grouping of discovered objects. Its members are the base object's
 * Children, viewed as ObjectType. Membership and parentage are decided only by runtime type checks
 * against the two type parameters. CopyGroup builds a new group of the same runtime type by
 * reflection, so any subclass needs a public constructor taking one string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	[Serializable]
	[DataContract(Name = "DiscoveredObjectGroup", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class DiscoveredObjectGroup<ObjectType, ParentType> : DiscoveredObjectBase, IEnumerable<ObjectType>, IDiscoveredObjectGroup
		where ObjectType : IDiscoveredObject
		where ParentType : IDiscoveredObject
	{
		[DataMember]
		string displayName;

		public override string DisplayName { get { return displayName; } }

		public DiscoveredObjectGroup(string displayName)
		{
			// A null or empty name is rejected here because DisplayName returns the stored field
			// directly.
			if (string.IsNullOrEmpty(displayName)) throw new ArgumentException("display name can't be null or empty");
			this.displayName = displayName;
		}

		public IDiscoveredObjectGroup CopyGroup()
		{
			// GetType() yields the most-derived type, so a subclass is copied as that subclass;
			// only the display name is passed to the new instance.
			var ctor = GetType().GetConstructor(new[] { typeof(string) });
			if (null == ctor)
				throw new InvalidOperationException("Unable to construct group copy, missing constructor(string)");
			return (IDiscoveredObjectGroup)ctor.Invoke(new object[] { displayName });
		}
		public override bool IsRootObject { get { return false;} }
		public override bool IsListedAsResource { get { return true; } }

		public override bool IsChildOf(IDiscoveredObject parent)
		{
			return parent is ParentType;
		}

		public bool IsMyGroupedObjectType(IDiscoveredObject discoveredObject)
		{
			return discoveredObject is ObjectType;
		}

		public IEnumerator<ObjectType> GetEnumerator()
		{
			// A null Children gives an empty sequence; Cast throws InvalidCastException during
			// enumeration at the first child that is not ObjectType.
			if (Children == null) return Enumerable.Empty<ObjectType>().GetEnumerator();
			return Children.Cast<ObjectType>().GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			if (Children == null) return Enumerable.Empty<ObjectType>().GetEnumerator();
			return Children.Cast<ObjectType>().GetEnumerator();
		}

	    public virtual string Icon { get { return string.Empty; } }
	}
}
