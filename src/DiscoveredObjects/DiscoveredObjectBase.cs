/*
 * Abstract base for discovered-object types, holding the selection flag and tree links shared by
 * all of them while leaving root status, resource listing, the parent test and the display name to
 * subclasses. It is marked for both binary and data contract serialization, and its child list is
 * created lazily through InitChildren.
 */
namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using ValteMex.Orion.Core.Models.Discovery;
    using ValteMex.Orion.Core.Models.Interfaces;

    /// <summary>
    /// Base Class for all discovered objects
    /// </summary>
    [Serializable]
    [DataContract(Name = "DOB", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public abstract class DiscoveredObjectBase : IDiscoveredObject
    {
        /// <summary>
        /// Constructors set true, but with EmitDefaultValue false only a true value is written; a
        /// missing IS member deserializes as false because the data contract serializer does not
        /// run constructors.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "IS")]
        public bool IsSelected { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public IDiscoveredObject Parent { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<IDiscoveredObject> Children { get; private set; }

        public abstract bool IsRootObject { get; }

        public abstract bool IsListedAsResource { get; }

        public abstract bool IsChildOf(IDiscoveredObject parent);

        public abstract string DisplayName { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DiscoveredObjectBase()
        {
            this.IsSelected = true;
            this.Parent = null;
            this.Children = null;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="discoveredObject">object to copy</param>
        public DiscoveredObjectBase(DiscoveredObjectBase discoveredObject)
        {
            this.IsSelected = discoveredObject.IsSelected;
            this.Parent = discoveredObject.Parent;

            if (discoveredObject.Children != null)
            {
                // ToList gives the copy its own list, so adding or removing children does not
                // affect the source; the child objects and Parent remain shared references.
                this.Children = discoveredObject.Children.ToList();
            }
        }

        /// <summary>
        /// Initialize collection of child objects
        /// </summary>
        public void InitChildren()
        {
            // Leaves an existing list untouched, so repeated calls are harmless and keep earlier
            // children.
            if (this.Children == null)
            {
                this.Children = new List<IDiscoveredObject>();
            }
        }
    }
}
