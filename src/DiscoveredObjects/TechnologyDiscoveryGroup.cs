using System;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{

    /// <summary>
    /// Technology discovery group.
    /// </summary>
    [DataContract(Name = "TechnologyDiscoveryGroup", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class TechnologyDiscoveryGroup : DiscoveredObjectBase, IDiscoveredObjectGroup,
                                            IDiscoveredObjectGroupWithSelectionMode, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder
    {
        /// <summary>
        /// parentType and technologyPollingIDs are not DataMembers. Only displayName, icon and
        /// order travel through DataContract serialization; the other two exist only on instances
        /// built by the constructor.
        /// </summary>
        private readonly Type parentType;
        [DataMember] private readonly string displayName;
        [DataMember] private readonly string icon;
        [DataMember] private readonly int order;
        private readonly string[] technologyPollingIDs;

        /// <summary>
        /// Creates new instance
        /// </summary>
        /// <param name="parentType">parent type</param>
        /// <param name="displayName">display name</param>
        /// <param name="icon">icon</param>
        /// <param name="order">order</param>
        /// <param name="technologyPollingIDs">technology polling ids</param>
        public TechnologyDiscoveryGroup(Type parentType, string displayName, string icon, int order, string[] technologyPollingIDs)
        {
            this.parentType = parentType;
            this.displayName = displayName;
            this.icon = icon;
            this.order = order;
            // The array is stored by reference, not copied. CopyGroup passes the same array, so
            // all copies share it.
            this.technologyPollingIDs = technologyPollingIDs;
            // Defaults to Single. CopyGroup then overwrites this with the source group's mode.
            SelectionMode = GroupSelectionMode.Single;
        }

            
        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public override string DisplayName
        {
            get { return displayName; }
        }

        /// <summary>
        /// Determines whether [is child of] [the specified parent].
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <returns>
        ///   <c>true</c> if [is child of] [the specified parent]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // Matches the exact parent type and any type derived from it or implementing it. For
            // example, a group built with typeof(DiscoveredNode) accepts any DiscoveredNode.
            return parentType.IsAssignableFrom(parent.GetType());
        }

        /// <summary>
        /// Determines whether this instance is root object for creating tree.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is root object; otherwise, <c>false</c>.
        /// </value>
        public override bool IsRootObject
        {
            get { return false; }
        }

        /// <summary>
        /// Determines whether [is listed as resource].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is listed as resource]; otherwise, <c>false</c>.
        /// </value>
        public override bool IsListedAsResource
        {
            // Groups are always listed, unlike DiscoveredVLANs, which needs ShowVlanLine.
            get { return true; }
        }

        /// <summary>
        /// Determines whether [is my grouped object type] [the specified discovered object].
        /// </summary>
        /// <param name="discoveredObject">The discovered object.</param>
        /// <returns><c>true</c> if the object's technology polling ID belongs to this group; otherwise, <c>false</c>.</returns>
        public bool IsMyGroupedObjectType(IDiscoveredObject discoveredObject)
        {
            // An object that has no technology polling ID never belongs to any group.
            var technology = discoveredObject as IDiscoveredObjectWithTechnology;
            if (technology == null)
                return false;

            var polling = technology.TechnologyPollingID;
            // This is an exact, case-sensitive string match. For example, a group listing
            // "Core.Topology.Vlan" takes DiscoveredVLANs, but one listing only "Topology.Vlan"
            // does not.
            if (technologyPollingIDs.Contains(polling))
                return true;

            return false;
        }

        /// <summary>
        /// Copies the group.
        /// </summary>
        /// <returns>A copy of the group.</returns>
        public IDiscoveredObjectGroup CopyGroup()
        {
            // Both selection settings are carried over so the copy behaves like the source. The
            // constructor's Single default would otherwise replace SelectionMode.
            return new TechnologyDiscoveryGroup(parentType, displayName, icon, order, technologyPollingIDs)
                                                    {
                                                        SelectionMode = SelectionMode,
                                                        SelectionDisabled = SelectionDisabled
                                                    };
        }

        /// <summary>
        /// Gets or sets a value indicating whether [selection disabled].
        /// </summary>
        /// <value><c>true</c> if [selection disabled]; otherwise, <c>false</c>.</value>
        [DataMember(Name = "SD")]
        public bool SelectionDisabled { get; set; }

        /// <summary>
        /// Gets or sets the selection mode.
        /// </summary>
        /// <value>The selection mode.</value>
        [DataMember(Name = "SM")]
        public GroupSelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Gets the icon URL.
        /// </summary>
        /// <value>The icon.</value>
        public string Icon
        {
            get { return icon; }
        }

        /// <summary>
        /// Gets the display order.
        /// </summary>
        /// <value>The display order.</value>
        public int DisplayOrder
        {
            get { return order; }
        }
    }

}
