namespace ValteMex.Orion.Core.Models.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Object found by discovery and placed in the discovered object tree.
    /// </summary>
    public interface IDiscoveredObject
    {
        bool IsSelected { get; set; }

        IDiscoveredObject Parent { get; set; }

        /// <summary>
        /// The property has only a getter, so the tree is changed through the returned list rather
        /// than by replacing the list.
        /// </summary>
        List<IDiscoveredObject> Children { get; }

        /// <summary>
        /// Determines whether this object is a root of the tree.
        /// </summary>
        bool IsRootObject { get; }

        /// <summary>
        /// Determines whether this object is shown in the tree.
        /// </summary>
        bool IsListedAsResource { get; }

        bool IsChildOf(IDiscoveredObject parent);

        string DisplayName { get; }
    }
}
