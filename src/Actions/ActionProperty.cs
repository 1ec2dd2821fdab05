/*
 * A serializable name/value pair of strings used as one entry of an action's property list. The
 * parameterless constructor leaves both members null, and ToString renders "name : value".
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions
{
    [DataContract(Name = "ActionProperty", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class ActionProperty
    {
        public ActionProperty()
        {
        }

        public ActionProperty(string name, string value)
        {
            PropertyName = name;
            PropertyValue = value;
        }

        [DataMember]
        public string PropertyName
        {
            get;
            set;
        }

        [DataMember]
        public string PropertyValue
        {
            get;
            set;
        }

        public override string ToString()
        {
            return string.Format("{0} : {1}", PropertyName, PropertyValue);
        }
    }
}
