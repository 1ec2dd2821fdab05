/*
 * Holds one configured action as a data contract: its ID, action type key, title, description,
 * enabled flag and ordering, plus a list of named string properties. The constructor fills
 * Properties with an empty ActionProperties, so callers can add entries straight away. ToString
 * joins only the scalar members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions
{
    [DataContract(Name = "ActionDefinition", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class ActionDefinition
    {
        public ActionDefinition()
        {
            Properties = new ActionProperties();
        }

        [DataMember]
        public int? ID
        {
            get;
            set;
        }

        [DataMember]
        public string ActionTypeID
        {
            get;
            set;
        }

        [DataMember]
        public string Title
        {
            get;
            set;
        }

        [DataMember]
        public string Description
        {
            get;
            set;
        }

        [DataMember]
        public bool Enabled
        {
            get;
            set;
        }

        [DataMember]
        public int Order
        {
            get;
            set;
        }

        /// <summary>
        /// The serialized element is named ActionProperties, not Properties, so renaming this
        /// attribute argument changes the wire contract.
        /// </summary>
        [DataMember(Name="ActionProperties")]
        public ActionProperties Properties
        {
            get;
            set;
        }

        public override string ToString()
        {
            // Properties is left out, and a null ID prints as an empty slot after "ID: ".
            return string.Format(@"ID: {0}, ActionType: {1}, Title: {2}, Description: {3}, Enabled: {4}, Order: {5} ", ID, ActionTypeID, Title, Description, Enabled, Order);
        }
    }
}
