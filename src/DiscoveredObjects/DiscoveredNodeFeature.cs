/*
 * Abstract base for a polling feature found on a node. It is listed as a resource, is never a
 * root, and is a child only of the DiscoveredNode whose NodeID equals ParentNodeId. Subclasses
 * supply the icon, the display name, the poller types and the technology polling ID. DisplayOrder
 * defaults to 100.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;


namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{

    [Serializable]
    [DataContract(Name = "DCNF", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public abstract class DiscoveredNodeFeature : DiscoveredObjectBase, IDiscoveredObjectWithIcon, IDiscoveredObjectTreeOrder, IDiscoveredObjectWithTechnology
    {

        public DiscoveredNodeFeature()
        {
        }

        public DiscoveredNodeFeature(DiscoveredNodeFeature src)
            : base(src)
        {
            this.ParentNodeId = src.ParentNodeId;
        }

        [DataMember(Name = "PID")]
        public int ParentNodeId { get; set; }

        #region Implementation of DiscoveredObject

        /// <inheritdoc />
        public override bool IsRootObject
        {
            get { return false; }
        }

        /// <inheritdoc />
        public override bool IsListedAsResource
        {
            get { return true; }
        }

        /// <inheritdoc />
        public override bool IsChildOf(IDiscoveredObject parent)
        {
            // For example, a node with NodeID 5 is the parent of a feature whose ParentNodeId is
            // 5; any parent that is not a DiscoveredNode gives false.
            return parent is DiscoveredNode && ((DiscoveredNode)parent).NodeID == this.ParentNodeId;
        }
        #endregion

        public virtual int DisplayOrder
        {
            get { return 100; }
        }

        #region IDiscoveredObjectWithIcon Members

        public abstract string Icon { get; }

        #endregion

        public virtual DiscoveredNodeFeature Clone()
        {
            // Builds a new instance of the runtime subclass through its public parameterless
            // constructor, so Activator.CreateInstance throws if a subclass lacks one. Only
            // ParentNodeId and IsSelected are copied; other base and subclass state is left at the
            // new instance's defaults.
            var clone = (DiscoveredNodeFeature)Activator.CreateInstance(this.GetType());
            clone.ParentNodeId = this.ParentNodeId;
            clone.IsSelected = this.IsSelected;
            return clone;
        }

        public abstract string[] PollerTypes { get; }

        public abstract string TechnologyPollingID { get; }

        public abstract override string DisplayName { get; }
    }
}
