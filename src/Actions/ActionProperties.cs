/*
 * A list of name/value action properties. Adding through its own Add overloads refuses duplicate
 * names, and the name lookups scan the list in order and take the first match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace ValteMex.Orion.Core.Models.Actions
{
    [CollectionDataContract(Name="ActionProperties", ItemName = "ActionProperty",Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class ActionProperties : List<ActionProperty>
    {
        /// <summary>
        /// A second property with the same name throws ArgumentException. Names are compared with
        /// case-sensitive string equality. The check applies only when the call binds to this
        /// class; through a List&lt;ActionProperty&gt; reference, the base Add runs.
        /// </summary>
        public void Add(ActionProperty property)
        {
            if (!ContainsKey(property.PropertyName))
                base.Add(property);
            else
                throw new ArgumentException(string.Format("Property: {0} already added", property.PropertyName));
        }

        public void Add(string propertyName, string propertyValue)
        {
            Add(new ActionProperty(propertyName, propertyValue));
        }

        public void Add(string propertyName, ActionProperty property)
        {
            Add(property);
        }

        /// <summary>
        /// Returns null, not an exception, when no property has the key.
        /// </summary>
        public ActionProperty this[string key]
        {
            get
            {
                return this.FirstOrDefault(p => p.PropertyName == key);
            }
        }

        public string GetPropertyValue(string propertyName)
        {
            var prop = this.FirstOrDefault(p => p.PropertyName == propertyName);
            if (prop != null)
            {
                return prop.PropertyValue;
            }
            return null;
        }

        public bool ContainsKey(string propertyName)
        {
            // A linear scan; a property whose PropertyName is null matches a null propertyName.
            return this.FirstOrDefault(p => p.PropertyName == propertyName) != null;
        }

        public override string ToString()
        {
            var result = new StringBuilder();
            foreach (var property in this)
            {
                // Each entry is written as "name : value, ", so the result ends with a comma and
                // space, and an empty list yields an empty string.
                result.AppendFormat("{0}, ", property);
            }

            return result.ToString();
        }
    }
}
