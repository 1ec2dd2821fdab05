/*
 * Checks how a core discovery plugin result does four things: turns its raw collections into one
 * flat list of discovered objects, builds a filtered result from selection flags, copies itself
 * through the copy constructor, and compares selected counts with licence limits. CreateResult
 * builds the shared fixture of two nodes with a volume, a VLAN, a MAC address and seven node
 * pollers, and most tests start from it. Several tests rely on GetDiscoveredObjects keeping the
 * objects it derives on the result, because later calls and GetFilteredPluginResult read flags set
 * on those same instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using Xunit;

namespace ValteMex.Orion.Core.Models.Tests
{
    public class DiscoveryResultTests
    {
        /// <summary>
        /// Builds a node-level poller. The filtering test relies on the "N" type to set these apart
        /// from a "V" poller with the same NetObjectID.
        /// </summary>
        internal static DiscoveredPoller Poller(int nodeId, string pollerType)
        {
            return new DiscoveredPoller { NetObjectID = nodeId, NetObjectType = "N", PollerType = pollerType };
        }

        /// <summary>
        /// Node 1 gets six pollers that cover all five derived kinds once CPU and memory are
        /// merged. Node 2 gets a details poller that derives nothing.
        /// </summary>
        internal static CoreDiscoveryPluginResult CreateResult()
        {
            var result = new CoreDiscoveryPluginResult();
            result.DiscoveredNodes.Add(new DiscoveredNode { NodeID = 1, SysName = "router", IP = IPAddress.Parse("10.0.0.1") });
            result.DiscoveredNodes.Add(new DiscoveredNode { NodeID = 2, SysName = "switch", IP = IPAddress.Parse("10.0.0.2") });
            result.DiscoveredVolumes.Add(new DiscoveredVolume { DiscoveredNodeID = 1, VolumeIndex = 1, VolumeDescription = "C:\\" });
            result.DiscoveredVlans.Add(new DiscoveredVLANs { ParentNodeId = 2, VlanItems = { new VLANItem { Id = 10, Name = "users" } } });
            result.DiscoveredMACAddresses.Add(new DiscoveredMACAddress { DiscoveredNodeID = 2, MACAddress = "00:11:22:33:44:55" });
            // The lower-case CDP entry still yields a DiscoveredLayer2 object, as the first test's
            // expected types show.
            foreach (var pollerType in new[] { "N.Status.ICMP.Native", "N.ResponseTime.SNMP.Native", "N.Cpu.SNMP.HrProcessorLoad",
                "N.Memory.SNMP.HrStorage", "n.topology_cdp.SNMP.cdpCacheTable", "N.Topology_Layer3_IpRouting.SNMP.ipRouteTable" })
            {
                result.DiscoveredPollers.Add(Poller(1, pollerType));
            }
            result.DiscoveredPollers.Add(Poller(2, "N.Details.SNMP.Generic"));
            return result;
        }

        /// <summary>
        /// Seven pollers give five derived objects, because the CPU and memory pollers of node 1
        /// collapse into one DiscoveredCpuAndMemory.
        /// </summary>
        [Fact]
        public void GetDiscoveredObjects_AddsDerivedObjectsPerNodeOnce()
        {
            var result = CreateResult();

            var objects = result.GetDiscoveredObjects().ToList();

            Assert.Equal(2, objects.OfType<DiscoveredNode>().Count());
            Assert.Single(objects.OfType<DiscoveredVolume>());
            Assert.Equal(7, objects.OfType<DiscoveredPoller>().Count());
            Assert.Single(objects.OfType<DiscoveredVLANs>());
            // The status and response-time types are not named in this filter, so the expected
            // list matches only if they pass the DiscoveredNodeFeature check.
            var derived = objects.Where(o => o is DiscoveredNodeFeature || o is DiscoveredCpuAndMemory || o is DiscoveredLayer2 || o is DiscoveredLayer3).ToList();
            // Sorting by type name makes the comparison independent of the order in which the
            // derived objects are yielded.
            Assert.Equal(new[] { typeof(DiscoveredCpuAndMemory), typeof(DiscoveredLayer2), typeof(DiscoveredLayer3), typeof(DiscoveredStatusResponseTimeIcmp), typeof(DiscoveredStatusResponseTimeSnmp) },
                derived.Select(o => o.GetType()).OrderBy(t => t.Name).ToArray());
            // Every derived object belongs to node 1, which shows node 2's details poller adds
            // nothing. dynamic lets ParentNodeId be read from all five types in one lambda.
            Assert.All(derived, o => Assert.Equal(1, (int)((dynamic)o).ParentNodeId));
            // A second call must give the same count, so derived objects are kept on the result
            // and not appended again.
            Assert.Equal(objects.Count, result.GetDiscoveredObjects().Count());
        }

        /// <summary>
        /// Matching ignores letter case in the poller type. CPU or memory pollers of any technology
        /// give DiscoveredCpuAndMemory. Status and ResponseTime pollers split by ICMP versus SNMP.
        /// LLDP, STP, CDP and Layer2 tables give Layer2, and both Layer3 forms give Layer3.
        /// </summary>
        [Theory]
        [InlineData("N.Status.ICMP.Native", typeof(DiscoveredStatusResponseTimeIcmp))]
        [InlineData("N.ResponseTime.ICMP.Native", typeof(DiscoveredStatusResponseTimeIcmp))]
        [InlineData("N.Status.SNMP.Native", typeof(DiscoveredStatusResponseTimeSnmp))]
        [InlineData("N.Cpu.WMI.Windows", typeof(DiscoveredCpuAndMemory))]
        [InlineData("N.Memory.SNMP.Cisco", typeof(DiscoveredCpuAndMemory))]
        [InlineData("N.Topology_Layer2.SNMP.Dot1dTpFdb", typeof(DiscoveredLayer2))]
        [InlineData("N.TOPOLOGY_LLDP.SNMP.lldpRemTable", typeof(DiscoveredLayer2))]
        [InlineData("N.Topology_STP.SNMP.dot1dStp", typeof(DiscoveredLayer2))]
        [InlineData("N.Topology_CDP.SNMP.cdpCacheTable", typeof(DiscoveredLayer2))]
        [InlineData("n.topology_layer3.SNMP.ipNetToMedia", typeof(DiscoveredLayer3))]
        [InlineData("N.Topology_Layer3_IpRouting.SNMP.ipRouteTable", typeof(DiscoveredLayer3))]
        public void GetDiscoveredObjects_EachPollerKindDerivesItsObject(string pollerType, Type derivedType)
        {
            var result = new CoreDiscoveryPluginResult();
            result.DiscoveredNodes.Add(new DiscoveredNode { NodeID = 5 });
            result.DiscoveredPollers.Add(Poller(5, pollerType));

            // Everything except the node and its poller is derived, and exactly one such object
            // must appear.
            var derived = result.GetDiscoveredObjects().Where(o => !(o is DiscoveredNode) && !(o is DiscoveredPoller)).ToList();

            Assert.Equal(derivedType, Assert.Single(derived).GetType());
        }

        /// <summary>
        /// Node 2 is deselected and node 3 is added. Volume 2 of node 1 is deselected, and node 2
        /// gains a volume and a "V" poller whose NetObjectID is also 2.
        /// </summary>
        [Fact]
        public void GetFilteredPluginResult_DropsUnselectedNodesAndTheirObjects()
        {
            var result = CreateResult();
            result.DiscoveredNodes[1].IsSelected = false;
            result.DiscoveredNodes.Add(new DiscoveredNode { NodeID = 3, IgnoredNodeId = 30 });
            result.DiscoveredVolumes.Add(new DiscoveredVolume { DiscoveredNodeID = 1, VolumeIndex = 2, IsSelected = false });
            result.DiscoveredVolumes.Add(new DiscoveredVolume { DiscoveredNodeID = 2, VolumeIndex = 1 });
            result.DiscoveredPollers.Add(new DiscoveredPoller { NetObjectID = 2, NetObjectType = "V", PollerType = "V.Status.SNMP.Generic" });

            var filtered = (CoreDiscoveryPluginResult)result.GetFilteredPluginResult();

            // Surviving nodes keep their order, and node 3 keeps its IgnoredNodeId of 30.
            Assert.Equal(new[] { 1, 3 }, filtered.DiscoveredNodes.Select(n => n.NodeID));
            Assert.Equal(30, filtered.DiscoveredNodes[1].IgnoredNodeId);
            // Of three volumes only index 1 of node 1 remains: one was deselected and one belonged
            // to the dropped node.
            var volume = Assert.Single(filtered.DiscoveredVolumes);
            Assert.Equal(1, volume.VolumeIndex);
            // Node pollers of node 2 go, but the "V" poller with the same ID stays, so removal
            // matches on NetObjectType as well as on ID.
            Assert.DoesNotContain(filtered.DiscoveredPollers, p => p.NetObjectType == "N" && p.NetObjectID == 2);
            Assert.Contains(filtered.DiscoveredPollers, p => p.NetObjectType == "V" && p.NetObjectID == 2);
            Assert.Empty(filtered.DiscoveredMACAddresses);
            Assert.Empty(filtered.DiscoveredVlans);
            // The source still holds three nodes, its VLAN and its MAC address, so filtering
            // builds a new result instead of pruning in place.
            Assert.Equal(3, result.DiscoveredNodes.Count);
            Assert.Single(result.DiscoveredVlans);
            Assert.Single(result.DiscoveredMACAddresses);
        }

        /// <summary>
        /// Deselecting one stored derived object marks exactly its source pollers unselected in the
        /// filtered result. The CPU and memory row joins two poller types with '|' because one
        /// object covers both.
        /// </summary>
        [Theory]
        [InlineData(typeof(DiscoveredStatusResponseTimeIcmp), "N.Status.ICMP.Native")]
        [InlineData(typeof(DiscoveredStatusResponseTimeSnmp), "N.ResponseTime.SNMP.Native")]
        [InlineData(typeof(DiscoveredCpuAndMemory), "N.Cpu.SNMP.HrProcessorLoad|N.Memory.SNMP.HrStorage")]
        [InlineData(typeof(DiscoveredLayer2), "n.topology_cdp.SNMP.cdpCacheTable")]
        [InlineData(typeof(DiscoveredLayer3), "N.Topology_Layer3_IpRouting.SNMP.ipRouteTable")]
        public void GetFilteredPluginResult_DeselectedDerivedObjectDeselectsExactlyItsPollers(Type derivedType, string pollerTypes)
        {
            var result = CreateResult();
            // This works only because GetDiscoveredObjects returns the stored instances, so the
            // flag set here is the one GetFilteredPluginResult reads.
            result.GetDiscoveredObjects().Single(o => o.GetType() == derivedType).IsSelected = false;

            var filtered = (CoreDiscoveryPluginResult)result.GetFilteredPluginResult();

            Assert.Equal(pollerTypes.Split('|').OrderBy(t => t), filtered.DiscoveredPollers.Where(p => !p.IsSelected).Select(p => p.PollerType).OrderBy(t => t));
            // The source pollers all stay selected, so the filtered result holds its own poller
            // objects.
            Assert.All(result.DiscoveredPollers, p => Assert.True(p.IsSelected));
        }

        /// <summary>
        /// Edits on the copy must not reach the source, whether to nodes, nested VLAN items or
        /// derived objects.
        /// </summary>
        [Fact]
        public void CopyConstructor_CopiesListsDeep()
        {
            var result = CreateResult();
            // Fills the derived collections first, without which the copy would have no CPU,
            // feature or Layer2 entries to reach.
            result.GetDiscoveredObjects();

            var copy = new CoreDiscoveryPluginResult(result);
            copy.DiscoveredNodes[0].IsSelected = false;
            copy.DiscoveredVlans[0].VlanItems[0].Name = "changed";
            // Only one CPU and memory object exists, on node 1, so index 1 acts as a node key
            // rather than a list position.
            copy.DiscoveredCpuAndMemoryObjects[1].IsSelected = false;
            copy.DiscoveredFeature[0].IsSelected = false;

            Assert.True(result.DiscoveredNodes[0].IsSelected);
            Assert.Equal("users", result.DiscoveredVlans[0].VlanItems[0].Name);
            Assert.True(result.DiscoveredCpuAndMemoryObjects[1].IsSelected);
            Assert.True(result.DiscoveredFeature[0].IsSelected);
            // The Layer2 objects' key set carries over to the copy unchanged.
            Assert.Equal(result.DiscoveredLayer2Objects.Keys, copy.DiscoveredLayer2Objects.Keys);
        }

        /// <summary>
        /// Builds a count dictionary under the two keys the licensing check looks up.
        /// </summary>
        private static Dictionary<string, int> Counts(int nodes, int volumes)
        {
            return new Dictionary<string, int> { { "Nodes", nodes }, { "Volumes", volumes } };
        }

        /// <summary>
        /// Only selected items count: with node 2 deselected, one node and one volume are added to
        /// the managed counts. A count equal to its maximum passes, as 9+1=10 against 10 and 4+1=5
        /// against 5 show.
        /// </summary>
        [Fact]
        public void CheckLicensingStatusForImport_CountsSelectedAgainstMaxima()
        {
            var result = CreateResult();
            result.DiscoveredNodes[1].IsSelected = false;
            List<ElementLicenseInfo> infos;

            Assert.True(result.CheckLicensingStatusForImport(Counts(9, 4), Counts(10, 5), out infos));
            Assert.Empty(infos);

            Assert.False(result.CheckLicensingStatusForImport(Counts(12, 5), Counts(10, 5), out infos));
            // For nodes, 12 + 1 = 13 against 10 gives ExceededBy 3 and ExceededByAlready 12 - 10 =
            // 2. For volumes, 5 + 1 = 6 against 5 gives 1 and 0. Entries come in the order Nodes,
            // then Volumes.
            Assert.Equal(2, infos.Count);
            Assert.Equal("Nodes", infos[0].Name);
            Assert.Equal(new[] { 12, 13, 10, 3, 2 }, new[] { infos[0].ManagedCount, infos[0].Count, infos[0].MaxCount, infos[0].ExceededBy, infos[0].ExceededByAlready });
            Assert.Equal("Volumes", infos[1].Name);
            Assert.Equal(new[] { 5, 6, 5, 1, 0 }, new[] { infos[1].ManagedCount, infos[1].Count, infos[1].MaxCount, infos[1].ExceededBy, infos[1].ExceededByAlready });
        }

        /// <summary>
        /// A null actual-count dictionary throws ArgumentNullException. Each other case drops one
        /// key while the other dictionary stays complete, so each InvalidOperationException message
        /// names just that entry.
        /// </summary>
        [Fact]
        public void CheckLicensingStatusForImport_MissingCountsThrow()
        {
            var result = CreateResult();
            List<ElementLicenseInfo> infos;

            Assert.Throws<ArgumentNullException>(() => result.CheckLicensingStatusForImport(null, Counts(1, 1), out infos));
            Assert.Equal("Unable to find actual count of managed nodes", Assert.Throws<InvalidOperationException>(() =>
                result.CheckLicensingStatusForImport(new Dictionary<string, int> { { "Volumes", 0 } }, Counts(1, 1), out infos)).Message);
            Assert.Equal("Unable to find actual count of managed volumes", Assert.Throws<InvalidOperationException>(() =>
                result.CheckLicensingStatusForImport(new Dictionary<string, int> { { "Nodes", 0 } }, Counts(1, 1), out infos)).Message);
            Assert.Equal("Unable to get maximal nodes count", Assert.Throws<InvalidOperationException>(() =>
                result.CheckLicensingStatusForImport(Counts(0, 0), new Dictionary<string, int> { { "Volumes", 0 } }, out infos)).Message);
            Assert.Equal("Unable to get maximal volumes count", Assert.Throws<InvalidOperationException>(() =>
                result.CheckLicensingStatusForImport(Counts(0, 0), new Dictionary<string, int> { { "Nodes", 0 } }, out infos)).Message);
        }

        /// <summary>
        /// Assert.Throws checks the exact type. A null name gives ArgumentNullException, while an
        /// empty name or any negative count among the three numbers gives plain ArgumentException.
        /// </summary>
        [Fact]
        public void ElementLicenseInfo_RefusesBadArguments()
        {
            Assert.Throws<ArgumentNullException>(() => new ElementLicenseInfo(null, 0, 0, 0));
            Assert.Throws<ArgumentException>(() => new ElementLicenseInfo(string.Empty, 0, 0, 0));
            Assert.Throws<ArgumentException>(() => new ElementLicenseInfo("Nodes", -1, 0, 0));
            Assert.Throws<ArgumentException>(() => new ElementLicenseInfo("Nodes", 0, -1, 0));
            Assert.Throws<ArgumentException>(() => new ElementLicenseInfo("Nodes", 0, 0, -1));
        }
    }
}
