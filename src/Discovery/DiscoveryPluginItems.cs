using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using ValteMex.Common;


namespace ValteMex.Orion.Core.Models.Discovery
{
    /// <summary>
    /// The XML form is a "knownTypes" element listing item runtime types, then a "pluginItem"
    /// element holding the list. The reader needs the types before it reaches the items.
    /// </summary>
    [Serializable]
    public class DiscoveryPluginItems<T> : IXmlSerializable, IList<T>
    {

        private List<T> pluginItems { get; set; }

        #region constructors
        /// <summary>
        /// Constructor. Collection is initialized empty with no plugin items in it.
        /// </summary>
        public DiscoveryPluginItems()
        {
            pluginItems = new List<T>();
        }

        /// <summary>
        /// Constructor. Plugin items are initialized with the contents of the list.
        /// </summary>
        /// <param name="pluginItems">A list of plugin items to initialize the collection with.</param>
        public DiscoveryPluginItems(List<T> pluginItems)
        {
            // Keeps the caller's list itself rather than a copy, so changes through either
            // reference show in both.
            this.pluginItems = pluginItems;
        }

        /// <summary>
        /// Constructor. Collection is initialized empty and then plugin items are loaded from a xml containing serialized plugin items.
        /// </summary>
        /// <param name="xmlStream">Input stream containing serialized plugin items (xml).</param>
        public DiscoveryPluginItems(System.IO.Stream xmlStream)
        {
            pluginItems = new List<T>();
            FromXml(xmlStream);
        }

        /// <summary>
        /// Constructor. Collection is initialized empty and then plugin items are loaded from a xml containing serialized plugin items.
        /// </summary>
        /// <param name="xml">Reader positioned on the serialized plugin items.</param>
        public DiscoveryPluginItems(XmlReader xml)
        {
            pluginItems = new List<T>();
            ReadXml(xml);
        }

        /// <summary>
        /// Constructor. Collection is initialized empty and then plugin items are loaded from a xml containing serialized plugin items.
        /// </summary>
        /// <param name="xml">Characters not valid in xml are removed before parsing. 
        /// If input string is not empty, the function will try to parse the xml input. If the string can't be parsed
        /// an exception will be thrown.
        /// If the input is an empty string, the constructor will stop executing immediately (like a return)
        /// and an empty collection will result.</param>
        [Obsolete("use XmlReader-based alternative")]
        public DiscoveryPluginItems(string xml)
        {
            pluginItems = new List<T>();
            FromXml(xml);
        }
        #endregion

        public List<Type> KnownTypes
        {
            get
            {
                // This is rebuilt on every get and lists distinct item runtime types in first-seen
                // order. An empty collection gives an empty list.
                List<Type> knownTypes = new List<Type>();          

                foreach (T pi in pluginItems)
                {
                    Type pluginType = pi.GetType();
                    if (!knownTypes.Contains(pluginType))
                    {
                        knownTypes.Add(pluginType);
                    }       
                }
                return knownTypes;
            }
        }

        #region Public methods
        /// <summary>
        /// Serializes the collection of plugin items to an xml.
        /// </summary>
        /// <returns>The xml representation of the collection of plugin items.</returns>
        [Obsolete("use Stream-based alternatives")]
        public string ToXml()
        {
            using (StringWriter output = new StringWriter(new StringBuilder()))
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(output, GetXmlWriterSettings()))
                {
                    // The PluginItems root makes the output a single document, and ReadXml reads
                    // its children.
                    xmlWriter.WriteStartElement("PluginItems");

                    WriteXml(xmlWriter);

                    xmlWriter.WriteEndElement();
                    // The writer buffers, so it must flush before the StringWriter's text is
                    // taken.
                    xmlWriter.Flush();

                    return output.ToString();
                }
            }
        }
        #endregion
        #region Implementation of IXmlSerializable
        /// <summary>
        /// Fills the collection with the serialized xml representation of plugin items read from the stream.
        /// </summary>
        /// <param name="xmlStream">Input stream containing serialized plugin items (xml).</param>
        void FromXml(System.IO.Stream xmlStream)
        {
            ReadXml(XmlReader.Create(new ValteMex.Orion.Common.SerializationHelper.XmlStreamReader(xmlStream), GetXmlReaderSettings()));
        }

        /// <summary>
        /// Fills the collection with the serialized xml representation of plugin items.
        /// If the string is empty, nothing is read.
        /// </summary>
        /// <param name="xml">Xml input. If the input is an empty string, the function will stop executing immediately (like return)
        /// and the collection is left unchanged.</param>
        [Obsolete("use Stream-based alternatives")]
        void FromXml(string xml)
        {
            // Strips control characters before parsing. A null input stays null and is then
            // skipped like an empty string, leaving the collection unchanged.
            xml = RemoveTroublesomeCharacters(xml);

            if (!String.IsNullOrEmpty(xml))
            {
                using (StringReader inputSource = new StringReader(xml))
                {
                    using (XmlReader xmlReader = XmlReader.Create(inputSource, GetXmlReaderSettings()))
                    {
                        ReadXml(xmlReader);
                    }
                }
            }
        }

        /// <summary>
        /// Tab, LF and CR are kept, and 0 to 31 are otherwise dropped. Characters 32 to 255 are
        /// kept, including 127 to 159, because the control check only runs above 255. Example: "a",
        /// U+0001, "b" becomes "ab".
        /// </summary>
        private static string RemoveTroublesomeCharacters(string inString)
        {
            if (inString == null)
            {
                return null;
            }

            var newString = new StringBuilder(inString.Length);
            for (int i = 0; i < inString.Length; i++)
            {
                var c = inString[i];
                if (c > 255)
                {
                    if (!char.IsControl(c))
                    {
                        newString.Append(c);
                    }
                }
                else if (c > (char) 31 || c == '\t' || c == '\n' || c == '\r')
                {
                    newString.Append(c);
                }
            }
 
            return newString.ToString();
        }

        private static XmlReaderSettings GetXmlReaderSettings()
        {
            // The reader and the writer both skip XML character checking, so what one side
            // produces the other accepts instead of throwing.
            return new XmlReaderSettings { CheckCharacters = false };
        }

        private static XmlWriterSettings GetXmlWriterSettings()
        {
            return new XmlWriterSettings { CheckCharacters = false };
        }

        /// <summary>
        /// Returns <c>null</c>.
        /// </summary>
        /// <returns><c>null</c></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }


// ReSharper disable GenericEnumerableQuery
        public void ReadXml(XmlReader reader)
        {
            // Reads child elements until the reader leaves the depth of the element found by
            // MoveToContent. Listed types that fail to resolve are remembered by short name, and
            // their elements are cut out before the items are deserialized.
            HashSet<string> unknownTypes = new HashSet<string>(StringComparer.Ordinal);
            List<Type> knownTypes = new List<Type>();
            reader.MoveToContent();
            int depth = reader.Depth;

            // The depth test ends the loop at the closing tag of the starting element.
            while (reader.Read() && reader.Depth > depth)
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }

                if (reader.Name == "knownTypes")
                {
                    List<string> foundKnownTypes = ValteMex.Orion.Common.SerializationHelper.FromXmlReader<List<string>>(reader);
                    foreach (string knownType in foundKnownTypes)
                    {
                        Type type;
                        try
                        {
                            // A lookup that throws is treated as unresolved instead of ending the
                            // read.
                            type = TypeResolverProxy.GetTypeByAssemblyQualifiedName(knownType);
                        }
                        catch
                        {
                            type = null;
                        }
                        if (type == null)
                        {
                            // Example: "Ns.Sub.Item,Lib" gives "Item". The name is compared with
                            // the text after the last colon of a type attribute.
                            string knownTypeTrimmed = knownType.Split(',').First();
                            string typeName = knownTypeTrimmed.Split('.').Last();
                            unknownTypes.Add(typeName);
                        }
                        else
                        {
                            knownTypes.Add(type);
                        }
                    }
                }

                if (reader.Name != "pluginItem")
                {
                    continue;
                }

                // The subtree is buffered as an XDocument only when some type was unresolved.
                // Otherwise the items are read straight from the reader.
                if (unknownTypes.Count > 0)
                {
                    XDocument doc = XDocument.Load(reader.ReadSubtree());
                    if (doc.Root == null)
                    {
                        continue;
                    }

                    var descendantElements = doc.Root.Descendants().Where(element => element.Parent != null);
                    // Any attribute with local name "type" matches, whatever its namespace, so
                    // "p:Item" is compared as "Item".
                    var unknownTypesElements = descendantElements.Where(element => element.Attributes().Any(attr => attr.Name.LocalName == "type" && unknownTypes.Contains(attr.Value.Split(':').Last())));

                    //Strip elements of unknown types and whitespace-only text that is not marked to be preserved.
                    var unknownElementsAndBlankTexts =
                        unknownTypesElements.Select(element => element as XNode)
                            .Union(
                                from text in doc.Root.DescendantNodes().OfType<XText>()
                                select new {text, space = (from parent in text.Ancestors()
                                                           select parent.Attribute(XNamespace.Xml + "space")).FirstOrDefault(space => space != null)}
                                into pair
                                where pair.space == null || pair.space.Value != "preserve"
                                where string.IsNullOrWhiteSpace(pair.text.Value)
                                select pair.text);

                    //When such nodes are found, remove them from the document; then deserialize the rest.
                    var unknownNodeList = unknownElementsAndBlankTexts.ToList();
                    // Nodes are removed only after ToList, because removing while the lazy query
                    // walks the tree would change what it enumerates.
                    if (unknownNodeList.Count > 0)
                    {
                        foreach (var unknownNode in unknownNodeList)
                        {
                            unknownNode.Remove();
                        }
                    }
                    // This replaces the list instead of appending. With several pluginItem
                    // elements, only the last one is kept.
                    pluginItems = ValteMex.Orion.Common.SerializationHelper.FromXmlReader<List<T>>(doc.Root.CreateReader(), knownTypes);
                    continue;
                }
                pluginItems = ValteMex.Orion.Common.SerializationHelper.FromXmlReader<List<T>>(reader, knownTypes);
            }

            // Consumes the outer end tag so an enclosing serializer continues after this element.
            if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
            {
                reader.ReadEndElement();
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Types are written as "FullName,AssemblyName" with no version or culture. ReadXml's
            // fallback short name is taken from this form.
            List<string> types = KnownTypes.Select(inputType => String.Format("{0},{1}", inputType.FullName, inputType.Assembly.GetName().Name)).ToList();

            // Must be written before pluginItem, because ReadXml resolves these types when it
            // reaches the items.
            writer.WriteStartElement("knownTypes");
            ValteMex.Orion.Common.SerializationHelper.ToXml(writer, types);
            writer.WriteEndElement();

            writer.WriteStartElement("pluginItem");
            ValteMex.Orion.Common.SerializationHelper.ToXml(writer, pluginItems, KnownTypes);
            writer.WriteEndElement();
        }
// ReSharper enable GenericEnumerableQuery
        #endregion

        #region Implementation of IList<T> 
        public int IndexOf(T item)
        {
            return pluginItems.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            pluginItems.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            pluginItems.RemoveAt(index);
        }

        public T this[int index]
        {
            get
            {
                return pluginItems[index];
            }
            set
            {
                pluginItems[index] = value;
            }
        }

        public void Add(T item)
        {
            pluginItems.Add(item);
        }

        public void Clear()
        {
            pluginItems.Clear();
        }

        public bool Contains(T item)
        {
            return pluginItems.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            pluginItems.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return pluginItems.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // Passes on the inner List's flag, which is false for List<T>.
                return ((IList)pluginItems).IsReadOnly;
            }
        }

        public bool Remove(T item)
        {
            return pluginItems.Remove(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return pluginItems.GetEnumerator();
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)pluginItems).GetEnumerator();
        }
        #endregion


        public void ForEach(Action<T> action)
        {
            pluginItems.ForEach(action);
        }

        public int RemoveAll(Predicate<T> match)
        {
            return pluginItems.RemoveAll(match);
        }
    }
}
