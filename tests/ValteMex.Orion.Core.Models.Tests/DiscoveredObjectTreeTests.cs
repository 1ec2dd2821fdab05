/*
 * Unit tests for DiscoveredObjectTree, which places discovered objects under nodes and groups.
 * Most tests build a tree from a discovery result with two groups and two selection types. They
 * then check where each object lands and which stay unassignable, the argument checks, round trips
 * through DataContractSerializer and the tree's own ReadXml, and group definitions under both
 * serializers. Further tests cover the MEF exports of the technologies and the selection type
 * constructors. Serialize and Deserialize here are also used by the alert tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;
using Xunit;

namespace ValteMex.Orion.Core.Models.Tests
{
    /// <summary>
    /// A test group typed on DiscoveredVolume and DiscoveredNode, with a settable ID, so that
    /// DiscoveryItemGroupDefinition has a scheduled-import ID to carry.
    /// </summary>
    [DataContract(Name = "ScheduledImportGroup", Namespace = "http://schemas.valtemex.com/2008/Orion/Tests")]
    public class ScheduledImportGroup : DiscoveredObjectGroup<DiscoveredVolume, DiscoveredNode>, IDiscoveredObjectGroupScheduledImport
    {
        public ScheduledImportGroup(string displayName) : base(displayName)
        {
        }

        [DataMember]
        public Guid ID { get; set; }
    }

    public class DiscoveredObjectTreeTests
    {
        /// <summary>
        /// The technology group lists the polling IDs Core.Topology.L2 and Core.Topology.L3;
        /// DiscoveredLayer2 reports the first, and the tests expect both kinds of object under this
        /// group.
        /// </summary>
        private static IDiscoveredObjectGroup[] Groups()
        {
            return new IDiscoveredObjectGroup[]
            {
                new DiscoveredVolumesGroup("Volumes"),
                new TechnologyDiscoveryGroup(typeof(DiscoveredNode), "Topology", "/topology.png", 300, new[] { "Core.Topology.L2", "Core.Topology.L3" })
            };
        }

        /// <summary>
        /// One type-based selection for nodes and one tag selection that matches any tag.
        /// </summary>
        private static ISelectionType[] SelectionTypes()
        {
            return new ISelectionType[] { new SelectionType<DiscoveredNode>("Nodes", 1), new TagSelectionType("Tags", TagSelectionType.AnyTag, 2) };
        }

        /// <summary>
        /// Starts from the plugin result of DiscoveryResultTests and adds a volume for node 99; the
        /// tests expect no node in the result to match it, so it should end up unassignable.
        /// </summary>
        private static DiscoveredObjectTree CreateTree()
        {
            var result = DiscoveryResultTests.CreateResult();
            result.DiscoveredVolumes.Add(new DiscoveredVolume { DiscoveredNodeID = 99, VolumeIndex = 7 });
            var discovery = new DiscoveryResultBase();
            discovery.PluginResults.Add(result);
            return new DiscoveredObjectTree(discovery, Groups(), SelectionTypes());
        }

        /// <summary>
        /// Finds the only child of type T; Single fails the test if there is none or more than one.
        /// </summary>
        private static IDiscoveredObject Child<T>(IDiscoveredObject parent)
        {
            return parent.Children.Single(c => c is T);
        }

        [Fact]
        public void Constructor_PlacesObjectsUnderNodesAndGroups()
        {
            var tree = CreateTree();

            // The roots are expected to be the two nodes, in this order.
            Assert.Equal(new[] { "router", "switch" }, tree.RootObjects.Select(r => r.DisplayName));
            var router = tree.RootObjects[0];
            // The volume sits inside the group and the group under the router, so Parent links run
            // from volume to group to router.
            var volumes = (DiscoveredVolumesGroup)Child<DiscoveredVolumesGroup>(router);
            var volume = Assert.Single(volumes);
            Assert.Same(volumes, volume.Parent);
            Assert.Same(router, volumes.Parent);
            var topology = Child<TechnologyDiscoveryGroup>(router);
            // Sorting by type name keeps the check independent of child order.
            Assert.Equal(new[] { typeof(DiscoveredLayer2), typeof(DiscoveredLayer3) }, topology.Children.Select(c => c.GetType()).OrderBy(t => t.Name));
            Assert.Same(router, Child<DiscoveredCpuAndMemory>(router).Parent);
            Assert.Same(router, Child<DiscoveredStatusResponseTimeIcmp>(router).Parent);
            Assert.Same(router, Child<DiscoveredStatusResponseTimeSnmp>(router).Parent);
            // A node with nothing under it is expected to keep Children null, not an empty list.
            Assert.Null(tree.RootObjects[1].Children);
            Assert.Equal(2, tree.SelectionTypes.Count);

            // Objects that match no parent are kept apart: seven pollers, one VLAN set and the
            // stray volume with index 7.
            Assert.Equal(7, tree.UnassignableObjects.OfType<DiscoveredPoller>().Count());
            Assert.Single(tree.UnassignableObjects.OfType<DiscoveredVLANs>());
            Assert.Equal(7, Assert.Single(tree.UnassignableObjects.OfType<DiscoveredVolume>()).VolumeIndex);
            // GetAllTreeObjectsOfType is expected to include unassignable objects as well: the
            // router's volume (index 1) and the stray one (7).
            Assert.Equal(new[] { 1, 7 }, tree.GetAllTreeObjectsOfType<DiscoveredVolume>().Select(v => v.VolumeIndex).OrderBy(i => i));
        }

        [Fact]
        public void Constructor_ChecksArgumentsAndAcceptsNoObjects()
        {
            // Both constructors, from a discovery result and from an object list, reject a null
            // source, a null group list and a null selection type list.
            Assert.Throws<ArgumentNullException>(() => new DiscoveredObjectTree((DiscoveryResultBase)null, Groups(), SelectionTypes()));
            Assert.Throws<ArgumentNullException>(() => new DiscoveredObjectTree(new DiscoveryResultBase(), null, SelectionTypes()));
            Assert.Throws<ArgumentNullException>(() => new DiscoveredObjectTree(new DiscoveryResultBase(), Groups(), null));
            Assert.Throws<ArgumentNullException>(() => new DiscoveredObjectTree((IEnumerable<IDiscoveredObject>)null, Groups(), SelectionTypes()));
            Assert.Throws<ArgumentNullException>(() => new DiscoveredObjectTree(new IDiscoveredObject[0], null, SelectionTypes()));
            Assert.Throws<ArgumentNullException>(() => new DiscoveredObjectTree(new IDiscoveredObject[0], Groups(), null));

            // An empty object list is accepted; even the selection types are expected to come out
            // empty, although two were passed.
            var tree = new DiscoveredObjectTree(new IDiscoveredObject[0], Groups(), SelectionTypes());

            Assert.Empty(tree.RootObjects);
            Assert.Empty(tree.UnassignableObjects);
            Assert.Empty(tree.SelectionTypes);
        }

        /// <summary>
        /// Serializes against the static type T, so a derived graph needs knownTypes or known types
        /// declared by the models.
        /// </summary>
        internal static string Serialize<T>(T graph, params Type[] knownTypes)
        {
            var output = new StringBuilder();
            using (var writer = XmlWriter.Create(output))
            {
                new DataContractSerializer(typeof(T), knownTypes).WriteObject(writer, graph);
            }
            return output.ToString();
        }

        internal static T Deserialize<T>(string xml, params Type[] knownTypes)
        {
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                return (T)new DataContractSerializer(typeof(T), knownTypes).ReadObject(reader);
            }
        }

        [Fact]
        public void Tree_RoundTripsThroughDataContractSerializer()
        {
            // No known types are passed; the XML carries its own list of type names, which the
            // next test edits.
            var xml = Serialize(new DiscoveredObjectTreeWcfWrapper(CreateTree()));

            var tree = Deserialize<DiscoveredObjectTreeWcfWrapper>(xml).Tree;

            Assert.Equal(new[] { "router", "switch" }, tree.RootObjects.Select(r => r.DisplayName));
            var router = (DiscoveredNode)tree.RootObjects[0];
            Assert.Equal("10.0.0.1", router.IP.ToString());
            var volumes = Child<DiscoveredVolumesGroup>(router);
            // Parent links are expected to be rebuilt after reading, not just the Children lists.
            Assert.Same(router, volumes.Parent);
            Assert.Same(volumes, Assert.Single(volumes.Children).Parent);
            Assert.Equal(2, Child<TechnologyDiscoveryGroup>(router).Children.Count);
            // Nine objects: seven pollers, one VLAN set and the stray volume.
            Assert.Equal(9, tree.UnassignableObjects.Count);
            // The selection types come back in order: SelectionType names its class, and
            // TagSelectionType names its tag constant.
            Assert.Equal(new[] { "DiscoveredNode", TagSelectionType.AnyTag }, tree.SelectionTypes.Select(s => s.TypeName));
            Assert.Equal(new[] { "Nodes", "Tags" }, tree.SelectionTypes.Select(s => s.DisplayName));
        }

        [Fact]
        public void Tree_ReadXml_SkipsKnownTypeThatDoesNotResolve()
        {
            var node = new DiscoveredNode { NodeID = 1, SysName = "router" };
            var xml = Serialize(new DiscoveredObjectTreeWcfWrapper(new DiscoveredObjectTree(new[] { node }, Groups(), SelectionTypes())));
            // Adds a type name that cannot be resolved to the written list of type names; reading
            // is expected to skip it rather than fail.
            xml = xml.Replace("</ArrayOfstring>", "<string>Gone.Type,Gone.Assembly</string></ArrayOfstring>");

            var tree = Deserialize<DiscoveredObjectTreeWcfWrapper>(xml).Tree;

            Assert.Equal("router", Assert.Single(tree.RootObjects).DisplayName);
        }

        [Fact]
        public void Tree_ReadXml_StopsAtItsOwnEndElement()
        {
            var node = new DiscoveredNode { NodeID = 1, SysName = "router" };
            var output = new StringBuilder();
            using (var writer = XmlWriter.Create(output))
            {
                // The tree is written inside a wrapper element and followed by a sibling, so the
                // test can see where ReadXml stops.
                writer.WriteStartElement("message");
                writer.WriteStartElement("tree");
                new DiscoveredObjectTree(new[] { node }, Groups(), SelectionTypes()).WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteElementString("note", "after");
                writer.WriteEndElement();
            }
            var reader = XmlReader.Create(new StringReader(output.ToString()));
            // Leaves the reader on the tree element, where a serializer would stand before calling
            // ReadXml.
            reader.ReadStartElement("message");
            // ReadXml fills an existing tree, here an empty one.
            var tree = new DiscoveredObjectTree(new IDiscoveredObject[0], Groups(), SelectionTypes());

            tree.ReadXml(reader);

            Assert.Equal("router", Assert.Single(tree.RootObjects).DisplayName);
            // The sibling must still be readable, so ReadXml has to consume exactly its own end
            // element and nothing more.
            Assert.Equal("after", reader.ReadElementContentAsString("note", string.Empty));
        }

        [Fact]
        public void GroupDefinition_RoundTripsAndRefusesTypeThatIsNotAGroup()
        {
            var id = Guid.NewGuid();
            var definition = new DiscoveryItemGroupDefinition { Group = new ScheduledImportGroup("Imported") { ID = id } };
            // The XML stores the group's type as FullName,AssemblyName, which a later step in this
            // test replaces.
            var xml = Serialize(definition);

            var read = Deserialize<DiscoveryItemGroupDefinition>(xml);

            // The ID of the scheduled-import group is expected to come back as GroupID.
            Assert.Equal(id, read.GroupID);
            Assert.Equal("Imported", read.Group.DisplayName);
            // The same definition should also work with XmlSerializer inside a list; it appears
            // twice to check that each item is read on its own.
            var serializer = new XmlSerializer(typeof(List<DiscoveryItemGroupDefinition>));
            var output = new StringWriter();
            serializer.Serialize(output, new List<DiscoveryItemGroupDefinition> { definition, definition });
            var list = (List<DiscoveryItemGroupDefinition>)serializer.Deserialize(new StringReader(output.ToString()));
            Assert.Equal(new[] { id, id }, list.Select(d => d.GroupID));
            // Swaps the stored group type for DiscoveredNode, a type that is not a group.
            var wrongType = xml.Replace(typeof(ScheduledImportGroup).FullName + "," + typeof(ScheduledImportGroup).Assembly.GetName().Name,
                typeof(DiscoveredNode).FullName + "," + typeof(DiscoveredNode).Assembly.GetName().Name);
            // Reading the swapped XML is expected to throw SerializationException containing this
            // phrase.
            Assert.Contains("is not a valid group type", Assert.Throws<SerializationException>(() => Deserialize<DiscoveryItemGroupDefinition>(wrongType)).Message);
        }

        [Fact]
        public void Mef_FindsTheFourTechnologies()
        {
            // MEF scans the assembly that holds ITechnology for its ITechnology exports.
            using (var container = new CompositionContainer(new AssemblyCatalog(typeof(ITechnology).Assembly)))
            {
                // Sorting by ID fixes the order, so index 0 is the CPU and memory technology whose
                // icon is checked below.
                var technologies = container.GetExportedValues<ITechnology>().OrderBy(t => t.TechnologyID).ToList();

                Assert.Equal(new[] { "Node.CpuAndMemory", "Node.StatusResponseTime", "Topology.L3", "Topology.Vlan" }, technologies.Select(t => t.TechnologyID));
                Assert.Equal(new[] { "CPU & Memory", "Status & Response Time", "Layer 3", "VLANs" }, technologies.Select(t => t.DisplayName));
                Assert.Equal("/NetPerfmon/images/Volumes/RAM.gif", technologies[0].Icon);
                // All four are expected to share the same target entity, the node parent type and
                // tree order 100.
                Assert.All(technologies, t =>
                {
                    Assert.Equal("Orion.Nodes", t.TargetEntity);
                    Assert.Equal(typeof(DiscoveredNode), t.ParentType);
                    Assert.Equal(100, t.TreeOrder);
                });
            }
        }

        [Fact]
        public void SelectionTypes_CheckArgumentsAndNameTheirType()
        {
            // A null name throws ArgumentNullException and an empty one ArgumentException;
            // TagSelectionType checks both its display name and its tag this way.
            Assert.Throws<ArgumentNullException>(() => new SelectionType<DiscoveredNode>(null, 1));
            Assert.Throws<ArgumentException>(() => new SelectionType<DiscoveredNode>(string.Empty, 1));
            Assert.Throws<ArgumentNullException>(() => new TagSelectionType(null, "Tag", 1));
            Assert.Throws<ArgumentException>(() => new TagSelectionType(string.Empty, "Tag", 1));
            Assert.Throws<ArgumentNullException>(() => new TagSelectionType("Tags", null, 1));
            Assert.Throws<ArgumentException>(() => new TagSelectionType("Tags", string.Empty, 1));

            var nodes = new SelectionType<DiscoveredVolume>("Volumes", 3);
            var tags = new TagSelectionType("Tags", "Tag", 4, SelectActionType.Deselect);

            // TypeName is expected to be the short class name of T, and the action type to default
            // to Select when none is given.
            Assert.Equal("DiscoveredVolume", nodes.TypeName);
            Assert.Equal(SelectActionType.Select, nodes.ActionType);
            Assert.Equal(SelectActionType.Deselect, new SelectionType<DiscoveredNode>("Nodes", 1, SelectActionType.Deselect).ActionType);
            // For tags, TypeName is the tag passed to the constructor.
            Assert.Equal("Tag", tags.TypeName);
            Assert.Equal(SelectActionType.Deselect, tags.ActionType);
        }
    }
}
