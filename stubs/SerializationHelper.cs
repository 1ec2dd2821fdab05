// Small replacement for the outside library ValteMex.Orion.Common (SerializationHelper):
// DataContractSerializer-based XML with known types, only the members the models call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ValteMex.Orion.Common
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Text reader over a stream holding XML, for XmlReader.Create.
        /// </summary>
        public class XmlStreamReader : StreamReader
        {
            public XmlStreamReader(Stream stream) : base(stream)
            {
            }
        }

        private static DataContractSerializer CreateSerializer(Type type, IEnumerable<Type> knownTypes, bool preserveObjectReferences)
        {
            return new DataContractSerializer(type, new DataContractSerializerSettings
            {
                // a known type that could not be resolved is handed in as null: skip it
                KnownTypes = knownTypes.Where(knownType => knownType != null),
                PreserveObjectReferences = preserveObjectReferences
            });
        }

        /// <summary>
        /// Reads the object at the reader's position; when the reader stands on a wrapper element, the object inside it is read.
        /// The reader is left after the object's end element.
        /// </summary>
        public static T FromXmlReader<T>(XmlReader reader)
        {
            return FromXmlReader<T>(reader, new List<Type>());
        }

        public static T FromXmlReader<T>(XmlReader reader, IEnumerable<Type> knownTypes)
        {
            var serializer = CreateSerializer(typeof(T), knownTypes, false);
            reader.MoveToContent();
            if (!serializer.IsStartObject(reader))
            {
                reader.ReadStartElement();
                reader.MoveToContent();
            }
            return (T)serializer.ReadObject(reader);
        }

        public static XmlReader ToXmlReader(object obj, XmlReaderSettings settings)
        {
            return ToXmlReader(obj, new List<Type>(), false, settings);
        }

        public static XmlReader ToXmlReader(object obj, IEnumerable<Type> knownTypes)
        {
            return ToXmlReader(obj, knownTypes, false);
        }

        public static XmlReader ToXmlReader(object obj, IEnumerable<Type> knownTypes, bool preserveObjectReferences)
        {
            return ToXmlReader(obj, knownTypes, preserveObjectReferences, new XmlReaderSettings());
        }

        public static XmlReader ToXmlReader(object obj, IEnumerable<Type> knownTypes, bool preserveObjectReferences, XmlReaderSettings settings)
        {
            var xml = Serialize(obj, knownTypes, preserveObjectReferences);
            return XmlReader.Create(new StringReader(xml), settings);
        }

        public static void ToXml(XmlWriter writer, object obj)
        {
            ToXml(writer, obj, new List<Type>(), false);
        }

        public static void ToXml(XmlWriter writer, object obj, IEnumerable<Type> knownTypes)
        {
            ToXml(writer, obj, knownTypes, false);
        }

        public static void ToXml(XmlWriter writer, object obj, IEnumerable<Type> knownTypes, bool preserveObjectReferences)
        {
            CreateSerializer(obj.GetType(), knownTypes, preserveObjectReferences).WriteObject(writer, obj);
        }

        public static T FromXmlString<T>(string xml)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                return FromXmlReader<T>(reader);
            }
        }

        public static string ToXmlString(object obj)
        {
            return Serialize(obj, new List<Type>(), false);
        }

        private static string Serialize(object obj, IEnumerable<Type> knownTypes, bool preserveObjectReferences)
        {
            var output = new StringBuilder();
            using (var writer = XmlWriter.Create(output, new XmlWriterSettings { OmitXmlDeclaration = true, CheckCharacters = false }))
            {
                ToXml(writer, obj, knownTypes, preserveObjectReferences);
            }
            return output.ToString();
        }
    }
}
