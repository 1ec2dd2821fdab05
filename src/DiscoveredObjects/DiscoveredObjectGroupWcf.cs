/*
 * Wraps one discovered-object group for custom XML serialization so that the group's runtime type
 * survives the round trip. WriteXml first writes a knownTypes element naming the group's type and
 * assembly, then a groups element holding the group in a one-item list. ReadXml reads the two back
 * in that order, resolves each name to a type, checks that the type derives from T, and
 * deserializes the list with those types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;


namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    [Serializable]
    public class DiscoveredObjectGroupWcf<T> : IXmlSerializable where T : IDiscoveredObjectGroup
    {
        [DataMember]
        public T Group { get; set; }


		public DiscoveredObjectGroupWcf() {}

        /// <summary>
        /// Null is rejected because WriteXml calls Group.GetType().
        /// </summary>
        public DiscoveredObjectGroupWcf(T group)
		{
			if (group == null)
				throw new ArgumentNullException("group");

			Group = group;
		}

		#region IXmlSerializable members

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void WriteXml(XmlWriter writer)
		{
			var typesToWrite = new List<Type>
			                   	{
			                   		Group.GetType()
			                   	};

			// Each entry has the form "Namespace.Type,AssemblyName" with no version or culture;
			// for example, type Group in namespace A.B in assembly A.B gives "A.B.Group,A.B".
			var knownTypes = typesToWrite.Select(inputType => inputType.FullName + "," + inputType.Assembly.GetName().Name).ToList();
			writer.WriteStartElement("knownTypes");
			SerializationHelper.ToXml(writer, knownTypes, new List<Type>());
			writer.WriteEndElement();

			writer.WriteStartElement("groups");
			// The group is written as a list to match ReadXml, which reads a List<T> and keeps its
			// first item.
			SerializationHelper.ToXml(writer, new List<T> {Group}, typesToWrite, true);
			writer.WriteEndElement();
		}

		public void ReadXml(XmlReader reader)
		{
			var knownTypes = new List<Type>();

			// Records the depth of the wrapper element so the loop reads only its descendants and
			// stops on leaving it.
			reader.MoveToContent();
			var depth = reader.Depth;
			while (reader.Read() && reader.Depth > depth)
			{
				// knownTypes must precede groups, because the groups element is deserialized with
				// only the types collected so far.
				if (reader.NodeType == XmlNodeType.Element && reader.Name == "knownTypes")
				{
					reader.Read();
                    SerializationHelper.FromXmlReader<List<string>>(reader)
						.ForEach(s => knownTypes.Add(ResolveKnownType(s))
						);
				}

				if (reader.NodeType == XmlNodeType.Element && reader.Name == "groups")
				{
					reader.Read();
					var objects = SerializationHelper.FromXmlReader<List<T>>(reader, knownTypes);
					// Only the first deserialized item is kept; an empty list makes the index
					// throw.
					Group = objects[0];
				}
			}

			// The wrapper's end tag is consumed only when the loop stopped exactly on it.
			if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
				reader.ReadEndElement();
		}

		private static Type ResolveKnownType(string assemblyQualifiedName)
		{
			Type type = TypeResolverProxy.GetTypeByAssemblyQualifiedName(assemblyQualifiedName);
			// A name that does not resolve gives null, which is added to the known types
			// unchanged; a resolved type that is not assignable to T throws a
			// SerializationException.
			if (type != null && !typeof(T).IsAssignableFrom(type))
				throw new SerializationException(string.Format("Type {0} is not a valid group type.", assemblyQualifiedName));
			return type;
		}

		#endregion
    }
}
