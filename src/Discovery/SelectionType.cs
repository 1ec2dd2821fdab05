/*
 * Generic selection type whose TypeName is the simple name of its type argument, paired with a
 * display name, an order and a select action.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;

namespace ValteMex.Orion.Core.Models.Discovery
{
    [Serializable]
    public class SelectionType<T>: ISelectionType 
    {
        /// <summary>
        /// Rejects a null display name with ArgumentNullException and an empty one with
        /// ArgumentException, and defaults the action to Select; the second constructor chains here
        /// and then overwrites ActionType.
        /// </summary>
        public SelectionType(string displayName, uint order)
        {
            if (displayName == null)
                throw new ArgumentNullException("displayName");
            if (string.IsNullOrEmpty(displayName))
                throw new ArgumentException("displayName is empty string");

            DisplayName = displayName;
            Order = order;

            ActionType = SelectActionType.Select;
        }

        public SelectionType(string displayName, uint order, SelectActionType actionType)
            : this(displayName, order)
        {
            ActionType = actionType;
        }

        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public uint Order { get; set; }

        /// <summary>
        /// Not a data member; for example, SelectionType&lt;System.String&gt; yields "String",
        /// without the namespace.
        /// </summary>
        public string TypeName
        {
            get { return typeof(T).Name; }
        }

        [DataMember] public SelectActionType ActionType { get; set; }
    }
}
