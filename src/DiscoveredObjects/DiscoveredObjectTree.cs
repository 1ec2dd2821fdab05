/*
 * Builds a tree of discovered objects and serializes it to XML. Either public constructor calls
 * CreateTree, which sets aside objects not listed as resources as unassignable and makes root
 * resources the top level. IterateObjects then attaches the remaining resources level by level,
 * putting a child into a copy of a group under its parent when that group claims the child's type.
 * Resources whose parent never turns up also end as unassignable. WriteXml stores the concrete
 * types found in the tree ahead of the three lists, so that ReadXml can read the lists back as
 * their derived types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    /// <summary>
    /// Implements IXmlSerializable, so XmlSerializer calls ReadXml and WriteXml for this type
    /// instead of serializing its public properties.
    /// </summary>
    [Serializable]
    public class DiscoveredObjectTree : IXmlSerializable
    {
        #region Properties


        /// <summary>
        /// Top-level resources; after CreateTree each one holds its children and any non-empty
        /// group copies, nested below it.
        /// </summary>
        [DataMember]
        public List<IDiscoveredObject> RootObjects { get; private set; }
        /// <summary>
        /// Holds objects not listed as resources, plus resources for which no parent was found in
        /// the tree.
        /// </summary>
        [DataMember]
        public List<IDiscoveredObject> UnassignableObjects { get; private set; }
        
        [DataMember]
        public List<ISelectionType> SelectionTypes { get; private set; }
        #endregion
        #region Construtors

        /// <summary>
        /// Collects the discovered objects of every plugin result into one list, sized up front to
        /// their total count, then builds the tree from that list.
        /// </summary>
        public DiscoveredObjectTree(DiscoveryResultBase result, IEnumerable<IDiscoveredObjectGroup> groups, IEnumerable<ISelectionType> selectionTypes)
            : this()
        {
            if (groups == null) throw new ArgumentNullException("groups");
            if (result == null) throw new ArgumentNullException("result");
            if (selectionTypes == null) throw new ArgumentNullException("selectionTypes");

            var list = new List<IEnumerable<IDiscoveredObject>>();
            foreach(var item in result.PluginResults)
            {
                list.Add(item.GetDiscoveredObjects());
            }

            // Capacity is the sum of the per-result counts; for example, results of 3 and 5
            // objects give a list of capacity 8.
            List<IDiscoveredObject> objects =
                new List<IDiscoveredObject>(list.Sum(c => c.Count()));
            list.ForEach(c => objects.AddRange(c));

            CreateTree(objects, groups, selectionTypes);
        }

        /// <summary>
        /// constructor for the tree
        /// </summary>
        public DiscoveredObjectTree(IEnumerable<IDiscoveredObject> discoveredObjects, IEnumerable<IDiscoveredObjectGroup> groups, IEnumerable<ISelectionType> selectionTypes)
            : this()
        {
            if (discoveredObjects == null) throw new ArgumentNullException("discoveredObjects");
            if (groups == null) throw new ArgumentNullException("groups");
            if (selectionTypes == null) throw new ArgumentNullException("selectionTypes");

            CreateTree(discoveredObjects, groups, selectionTypes);
        }

        /// <summary>
        /// Shared by both public constructors, so the three lists exist before CreateTree appends
        /// to them.
        /// </summary>
        private DiscoveredObjectTree()
        {
            RootObjects = new List<IDiscoveredObject>();
            UnassignableObjects = new List<IDiscoveredObject>();
            SelectionTypes = new List<ISelectionType>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Splits the input three ways: non-resources go to UnassignableObjects, root resources
        /// become RootObjects, and non-root resources are passed to IterateObjects to be hung
        /// beneath the roots.
        /// </summary>
        internal void CreateTree(IEnumerable<IDiscoveredObject> discoveredObjects, IEnumerable<IDiscoveredObjectGroup> groups, IEnumerable<ISelectionType> selectionTypes)
        {
            if (discoveredObjects == null)
                throw new ArgumentNullException("discoveredObjects");

            // On empty input the method returns before the groups and selectionTypes checks, so
            // nothing is added, not even the selection types.
            if (discoveredObjects.Count() == 0)
                return;

            if (groups == null)
                throw new ArgumentNullException("groups");

            if (selectionTypes == null)
                throw new ArgumentNullException("selectionTypes");

            //set all selection types to tree
            SelectionTypes.AddRange(selectionTypes);
            //initialize list of unassigned objects
            UnassignableObjects.AddRange(discoveredObjects.Where(
                o => !o.IsListedAsResource).ToList());
            // find the root objects, they are the container of the rest of found objects
            RootObjects = discoveredObjects.Where(o => o.IsRootObject && o.IsListedAsResource).ToList();
            // iterate the rest of the discovered objects and assign them recursively
            IterateObjects(RootObjects,
                discoveredObjects.Where(o => !o.IsRootObject && o.IsListedAsResource).ToList(), groups);
        }

        /// <summary>
        /// Method pulling objects from queue and adding them als child objects to leafs 
        /// </summary>
        internal void IterateObjects(IEnumerable<IDiscoveredObject> leafs,
                                     IEnumerable<IDiscoveredObject> objectsToProcess, IEnumerable<IDiscoveredObjectGroup> groups)
        {
            // Objects attached during this pass are collected here and become the parents searched
            // in the next pass.
            var processedObjects = new List<IDiscoveredObject>();
            // Works on a copy, so removing attached objects does not change the caller's list.
            var nextObjectsToProcess = new List<IDiscoveredObject>(objectsToProcess);
            
            foreach (var discoveredObject in leafs)
            {
                // Takes the still-queued objects whose IsChildOf reports this leaf as parent; an
                // object attached to an earlier leaf in the same pass has already left the queue
                // and is not matched again.
                List<IDiscoveredObject> candidates = nextObjectsToProcess.Where(o => o.IsChildOf(discoveredObject)).ToList();
                List<IDiscoveredObjectGroup> myGroups = new List<IDiscoveredObjectGroup>();

                // find all groups that need to go into the new discoveredObject parent group
                foreach (var group in groups)
                {
                    if(group.IsChildOf(discoveredObject))
                    {
                        // Each parent gets its own copy of a matching group, so one group
                        // definition can appear under several parents, each copy with its own
                        // Parent and children.
                        var grp = group.CopyGroup();

                        grp.Parent = discoveredObject;
                        myGroups.Add(grp);
                    }
                }

                // find all objects for which is discoveredObject(leadObject) parent object
                foreach (DiscoveredObjectBase leaf in candidates)
                {
                    // is this object member of my groups?
                    bool moved = false;

                    // A child goes into the first group copy whose IsMyGroupedObjectType accepts
                    // it; the break keeps it out of any later group.
                    foreach (IDiscoveredObjectGroup grp in myGroups)
                    {
                        if (grp.IsMyGroupedObjectType(leaf))
                        {
                            // InitChildren runs only when the group derives from
                            // DiscoveredObjectBase, and always before its Children list is used.
                            if (grp is DiscoveredObjectBase)
                            {
                                (grp as DiscoveredObjectBase).InitChildren();
                            }

                            grp.Children.Add(leaf);
                            // The cast throws InvalidCastException if the group does not derive
                            // from DiscoveredObjectBase; the parent chain becomes child, then
                            // group copy, then the leaf.
                            leaf.Parent = (DiscoveredObjectBase)grp;
                            // when done, add it for construction
                            processedObjects.Add(leaf);
                            // signalize that the object processing is done
                            moved = true;
                            break;
                        }
                    }

                    // Children that no group claims hang directly under the parent.
                    if (!moved)
                    {
                        if(discoveredObject is DiscoveredObjectBase)
                        {
                            (discoveredObject as DiscoveredObjectBase).InitChildren();
                        }
                        discoveredObject.Children.Add(leaf);
                        leaf.Parent = discoveredObject;
                        processedObjects.Add(leaf);
                    }

                    // remove it from queue
                    nextObjectsToProcess.Remove(leaf);
                }

                // A group copy is attached to the parent only if it received at least one child,
                // so empty groups never appear in the tree.
                foreach (var grp in myGroups.Where(gr => gr.Children != null && gr.Children.Count() > 0))
                {
                    if (discoveredObject is DiscoveredObjectBase)
                    {
                        (discoveredObject as DiscoveredObjectBase).InitChildren();
                    }
                    discoveredObject.Children.Add(grp);
                }
            }

            // Recurses with the objects just attached as the new parents. For example, with root
            // R, A a child of R and B a child of A: pass 1 attaches A, pass 2 attaches B, and pass
            // 3 attaches nothing and stops. When a pass attaches nothing, whatever is still queued
            // has no parent in the tree and is moved to UnassignableObjects.
            if (processedObjects.Count > 0)
            {
                IterateObjects(processedObjects, nextObjectsToProcess, groups);
            }
            else
            {
                foreach (var obj in nextObjectsToProcess)
                {
                    UnassignableObjects.Add(obj);
                }
            }
        }

        /// <summary>
        /// Method returns all objects of given type. The tree is browsed recursively
        /// </summary>
        public IList<T> GetAllTreeObjectsOfType<T>() where T : IDiscoveredObject
        {
            // Walks depth-first, each parent before its children, first through the roots and then
            // through the unassignable objects; group copies are visited as well.
            var result = new List<T>();
            RootObjects.ForEach(o => result.AddRange(GetObjectOfType<T>(o)));
            UnassignableObjects.ForEach(o => result.AddRange(GetObjectOfType<T>(o)));
            return result;
        }

        /// <summary>
        /// Returns obj itself when it is a T, followed by every matching descendant; a null obj
        /// throws, so a null entry in a Children list throws too.
        /// </summary>
        private IEnumerable<T> GetObjectOfType<T>(IDiscoveredObject obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            List<T> result = new List<T>();
            if (obj is T)
                result.Add((T)obj);

            // Null or empty Children ends the recursion.
            if (obj.Children != null && obj.Children.Count > 0)

                foreach (var child in obj.Children)
                    result.AddRange(GetObjectOfType<T>(child));

            return result;
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Distinct runtime types of every object in the tree and of every selection type, in the
        /// order first seen; the whole tree is walked again on each get.
        /// </summary>
        public List<Type> KnownTypes
        {
            get
            {
                var result = new List<Type>();

                //DiscoveredObjects

                foreach (var item in GetAllTreeObjectsOfType<IDiscoveredObject>())
                {
                    var type = item.GetType();
                    if (!result.Contains(type))
                        result.Add(type);

                }
                
                //SelectionTypes

                foreach (var item in SelectionTypes)
                {
                    var type = item.GetType();
                    if (!result.Contains(type))
                        result.Add(type);

                }

                return result;

            }
        }


        /// <summary>
        /// No schema is supplied; IXmlSerializable implementations return null here.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the child elements of the current element until the reader leaves its depth. The
        /// knownTypes element must come before the lists, because each list is read with the types
        /// collected so far; WriteXml writes them in that order.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            var knownTypes = new List<Type>();
            reader.MoveToContent();
            var depth = reader.Depth;
            while(reader.Read() && reader.Depth > depth)
            {
                if(reader.NodeType == XmlNodeType.Element && reader.Name == "knownTypes")
                {
                    // Each stored "FullName,AssemblyName" string is turned back into a Type
                    // through TypeResolverProxy.
                    var typesNames = SerializationHelper.FromXmlReader<List<string>>(reader);
                    
                    typesNames.ForEach(s => knownTypes.Add(TypeResolverProxy.GetTypeByAssemblyQualifiedName(s)));
                }
                
                if(reader.NodeType == XmlNodeType.Element && reader.Name == "rootObjects")
                {
                    RootObjects = SerializationHelper.FromXmlReader<List<IDiscoveredObject>>(reader, knownTypes);
                }

                if(reader.NodeType == XmlNodeType.Element && reader.Name == "unassignedObjects")
                {
                    UnassignableObjects = SerializationHelper.FromXmlReader<List<IDiscoveredObject>>(reader, knownTypes);
                }

                if(reader.NodeType == XmlNodeType.Element && reader.Name == "selectionTypes")
                {
                    SelectionTypes = SerializationHelper.FromXmlReader<List<ISelectionType>>(reader, knownTypes);
                }
            }

            // Consumes the end tag of the wrapping element so the caller's reader ends up past
            // this element.
            if(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
                reader.ReadEndElement();
        }

        /// <summary>
        /// Serializace tree do daneho writeru
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Each type name is its full name plus the simple assembly name, for example
            // "Ns.Foo,MyAssembly", with no version; ReadXml resolves these strings back into
            // types.
            var types = KnownTypes.Select(inputType => inputType.FullName + "," + inputType.Assembly.GetName().Name).ToList();
            
            writer.WriteStartElement("knownTypes");
            // Each section serializes its value to an XML reader and copies those nodes into the
            // named wrapper element.
            var reader = SerializationHelper.ToXmlReader(types, GetXmlReaderSettings());
            writer.WriteNode(reader, true);
            writer.WriteEndElement();

            writer.WriteStartElement("rootObjects");
            reader = SerializationHelper.ToXmlReader(RootObjects, KnownTypes, true, GetXmlReaderSettings());
            writer.WriteNode(reader, true);
            writer.WriteEndElement();

            writer.WriteStartElement("unassignedObjects");
            reader = SerializationHelper.ToXmlReader(UnassignableObjects, KnownTypes, true);
            writer.WriteNode(reader, true);
            writer.WriteEndElement();

            writer.WriteStartElement("selectionTypes");
            reader = SerializationHelper.ToXmlReader(SelectionTypes, KnownTypes);
            writer.WriteNode(reader, true);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Turns off character checking, so characters not allowed in XML do not stop the reader;
        /// used for the known type names and the root objects.
        /// </summary>
        private static XmlReaderSettings GetXmlReaderSettings()
        {
            return new XmlReaderSettings
                {
                    CheckCharacters = false
                };
        }

        #endregion
    }
}
