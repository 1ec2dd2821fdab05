/*
 * Holds what one core discovery run found: nodes, volumes, pollers, VLANs and MAC addresses, plus
 * per-node grouping objects for CPU and memory, layer 2 and layer 3 topology, and response-time
 * features. The grouping objects are derived from the node and poller lists by
 * MakeSureInitializedMetaObjects. GetDiscoveredObjects and GetFilteredPluginResult both trigger
 * that derivation, so the pollers must be filled before either is first called. The filtered
 * result is a copy that keeps only selected nodes and what hangs off them, and each grouping
 * object's selection is pushed down onto its matching pollers. CheckLicensingStatusForImport tests
 * whether the selected nodes and volumes, added to the existing counts, stay within the license
 * limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ValteMex.Common.Extensions;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.Discovery
{
	/// <summary>
	/// The KnownType entries let the data contract serializer handle these subclasses, which are
	/// stored in DiscoveredFeature under the base type DiscoveredNodeFeature.
	/// </summary>
	[Serializable, DataContract(Name = "CoreDiscoveryPluginResult", Namespace="http://schemas.valtemex.com/2008/Orion"), KnownType(typeof (DiscoveredStatusResponseTimeIcmp)), KnownType(typeof (DiscoveredStatusResponseTimeSnmp))]
	public class CoreDiscoveryPluginResult : DiscoveryPluginResultBase
	{
		/// <summary>
		/// Both keys must be present in the current-count and the maximum-count dictionaries passed
		/// to CheckLicensingStatusForImport.
		/// </summary>
		private const string NodesElementName = "Nodes";
		private const string VolumesElementName = "Volumes";

		/// <summary>
		/// Not a data member and not copied by the copy constructor, so a deserialized or copied
		/// instance derives its grouping objects again on first use.
		/// </summary>
		private bool metadataInitialized;

		[DataMember]
		public List<DiscoveredNode> DiscoveredNodes { get; set; }
		[DataMember]
		public List<DiscoveredVolume> DiscoveredVolumes { get; set; }
		[DataMember]
		public List<DiscoveredPoller> DiscoveredPollers { get; set; }
		[DataMember]
		public List<DiscoveredVLANs> DiscoveredVlans { get; set; }
		/// <summary>
		/// Keyed by the parent node's id, so there is at most one entry of each kind per node.
		/// </summary>
		[DataMember]
		public Dictionary<int, DiscoveredCpuAndMemory> DiscoveredCpuAndMemoryObjects { get; set; }
		[DataMember]
		public Dictionary<int, DiscoveredLayer2> DiscoveredLayer2Objects { get; set; }
		[DataMember]
		public Dictionary<int, DiscoveredLayer3> DiscoveredLayer3Objects { get; set; }
		[DataMember]
		public List<DiscoveredNodeFeature> DiscoveredFeature { get; set; }
		[DataMember]
		public List<DiscoveredMACAddress> DiscoveredMACAddresses { get; set; }

		/// <summary>
		/// Every collection starts empty rather than null, because the other members enumerate them
		/// without null checks.
		/// </summary>
		public CoreDiscoveryPluginResult()
		{
			DiscoveredNodes = new List<DiscoveredNode> { };
			DiscoveredVolumes = new List<DiscoveredVolume> { };
			DiscoveredPollers = new List<DiscoveredPoller> { };
			DiscoveredMACAddresses = new List<DiscoveredMACAddress> { };
			DiscoveredVlans = new List<DiscoveredVLANs> { };
			DiscoveredCpuAndMemoryObjects = new Dictionary<int, DiscoveredCpuAndMemory>();
			DiscoveredLayer2Objects = new Dictionary<int, DiscoveredLayer2>();
			DiscoveredLayer3Objects = new Dictionary<int, DiscoveredLayer3>();
			DiscoveredFeature = new List<DiscoveredNodeFeature>();
		}

		/// <summary>
		/// Rebuilds each item through its copy constructor or Clone, so that RemoveAll on the
		/// copy's lists in GetFilteredPluginResult leaves the source lists intact.
		/// </summary>
		public CoreDiscoveryPluginResult(CoreDiscoveryPluginResult source)
			: base(source)
		{
			DiscoveredNodes = new List<DiscoveredNode>();
			DiscoveredVolumes = new List<DiscoveredVolume>();
			DiscoveredPollers = new List<DiscoveredPoller>();
			DiscoveredMACAddresses = new List<DiscoveredMACAddress>();
			DiscoveredVlans = new List<DiscoveredVLANs>();
			DiscoveredCpuAndMemoryObjects = new Dictionary<int, DiscoveredCpuAndMemory>();
			DiscoveredLayer2Objects = new Dictionary<int, DiscoveredLayer2>();
			DiscoveredLayer3Objects = new Dictionary<int, DiscoveredLayer3>();
			DiscoveredFeature = new List<DiscoveredNodeFeature>();
			source.DiscoveredNodes.ForEach(n => DiscoveredNodes.Add(new DiscoveredNode(n)));
			source.DiscoveredVolumes.ForEach(v => DiscoveredVolumes.Add(new DiscoveredVolume(v)));
			source.DiscoveredPollers.ForEach(p => DiscoveredPollers.Add(new DiscoveredPoller(p)));
			source.DiscoveredMACAddresses.ForEach(m => DiscoveredMACAddresses.Add(new DiscoveredMACAddress(m)));
			source.DiscoveredVlans.ForEach(v => DiscoveredVlans.Add(new DiscoveredVLANs(v)));
			// Entries are re-keyed by each value's ParentNodeId rather than by the source key, and
			// Add throws if two values share one.
			source.DiscoveredCpuAndMemoryObjects.Values.ToList().ForEach(v => DiscoveredCpuAndMemoryObjects.Add(v.ParentNodeId, new DiscoveredCpuAndMemory(v)));
			source.DiscoveredLayer2Objects.Values.ToList().ForEach(v => DiscoveredLayer2Objects.Add(v.ParentNodeId, new DiscoveredLayer2(v)));
			source.DiscoveredLayer3Objects.Values.ToList().ForEach(v => DiscoveredLayer3Objects.Add(v.ParentNodeId, new DiscoveredLayer3(v)));
			DiscoveredFeature.AddRange(source.DiscoveredFeature.Select(n => n.Clone()));
		}

		/// <summary>
		/// Runs only once per instance. Entries that already exist are kept, so grouping objects
		/// restored by deserialization keep their IsSelected values and are not replaced.
		/// </summary>
		private void MakeSureInitializedMetaObjects()
		{
			if (metadataInitialized) return;
			metadataInitialized = true;
			// These instances serve only as prototypes for their PollerTypes and runtime type; the
			// code attaches clones of them to each node.
			var knownObjects = new DiscoveredNodeFeature[] { new DiscoveredStatusResponseTimeIcmp(), new DiscoveredStatusResponseTimeSnmp() };
			foreach (var node in DiscoveredNodes)
			{
				foreach (var feature in knownObjects)
				{
					// A feature applies to a node when at least one of the node's pollers has a
					// type exactly equal to one of the feature's PollerTypes.
					if (DiscoveredPollers.Any(p => p.NetObjectID == node.NodeID && feature.PollerTypes.Any(q => q == p.PollerType)))
					{
						// Compares exact runtime types, so each node gets at most one feature of
						// each kind.
						if (DiscoveredFeature.FirstOrDefault(p => p.ParentNodeId == node.NodeID && p.GetType() == feature.GetType()) == null)
						{
							var newObj = feature.Clone();
							newObj.ParentNodeId = node.NodeID;
							DiscoveredFeature.Add(newObj);
						}
					}
				}
				// This is an ordinal, case-sensitive substring test, so "Cpu" or "Memory" may
				// appear anywhere in the poller type.
				if (DiscoveredPollers.Any(p => p.NetObjectID == node.NodeID && (p.PollerType.Contains("Cpu") || p.PollerType.Contains("Memory"))) && !DiscoveredCpuAndMemoryObjects.ContainsKey(node.NodeID))
				{
					DiscoveredCpuAndMemoryObjects.Add(node.NodeID, new DiscoveredCpuAndMemory { ParentNodeId = node.NodeID });
				}
				// These are prefix tests that ignore case; for example, a node with a poller typed
				// "n.topology_lldp.x" gets one DiscoveredLayer2 entry.
				if (DiscoveredPollers.Any(p => p.NetObjectID == node.NodeID &&
						(p.PollerType.StartsWith("N.Topology_Layer2.", StringComparison.OrdinalIgnoreCase)
						|| p.PollerType.StartsWith("N.Topology_CDP.", StringComparison.OrdinalIgnoreCase)
						|| p.PollerType.StartsWith("N.Topology_LLDP.", StringComparison.OrdinalIgnoreCase)
						|| p.PollerType.StartsWith("N.Topology_STP.", StringComparison.OrdinalIgnoreCase))) && !DiscoveredLayer2Objects.ContainsKey(node.NodeID))
				{
					DiscoveredLayer2Objects.Add(node.NodeID, new DiscoveredLayer2 { ParentNodeId = node.NodeID });
				}
				if (DiscoveredPollers.Any(p => p.NetObjectID == node.NodeID &&
						(p.PollerType.StartsWith("N.Topology_Layer3.", StringComparison.OrdinalIgnoreCase)
						|| p.PollerType.StartsWith("N.Topology_Layer3_IpRouting.", StringComparison.OrdinalIgnoreCase))) && !DiscoveredLayer3Objects.ContainsKey(node.NodeID))
				{
					DiscoveredLayer3Objects.Add(node.NodeID, new DiscoveredLayer3 { ParentNodeId = node.NodeID });
				}
			}
		}

		/// <summary>
		/// Raw lists are added first. The derivation must run before the dictionaries and features
		/// are read, or they could still be empty on the first call.
		/// </summary>
		public override IEnumerable<IDiscoveredObject> GetDiscoveredObjects()
		{
			var result = new List<IDiscoveredObject>();
			DiscoveredNodes.ForEach(n => result.Add(n));
			DiscoveredVolumes.ForEach(v => result.Add(v));
			DiscoveredPollers.ForEach(p => result.Add(p));
			DiscoveredVlans.ForEach(v => result.Add(v));
			MakeSureInitializedMetaObjects();
			DiscoveredCpuAndMemoryObjects.Values.ToList().ForEach(v => result.Add(v));
			DiscoveredLayer2Objects.Values.ToList().ForEach(v => result.Add(v));
			DiscoveredLayer3Objects.Values.ToList().ForEach(v => result.Add(v));
			result.AddRange(DiscoveredFeature);
			return result;
		}

		/// <summary>
		/// Returns true when both totals fit. Otherwise it returns false, with one
		/// ElementLicenseInfo for each exceeded limit. Example: with 95 existing nodes, 10 selected
		/// and a maximum of 100, the total is 105, which is more than 100, so one entry is added.
		/// </summary>
		public override bool CheckLicensingStatusForImport(Dictionary<string, int> elementCounts, Dictionary<string, int> elementMaxCounts, out List<ElementLicenseInfo> elementInfos)
		{
			if (elementCounts == null)
			{
				throw new ArgumentNullException("elementCounts");
			}

			if (!elementCounts.ContainsKey(NodesElementName))
			{
				throw new InvalidOperationException("Unable to find actual count of managed nodes");
			}

			if (!elementCounts.ContainsKey(VolumesElementName))
			{
				throw new InvalidOperationException("Unable to find actual count of managed volumes");
			}

			if (!elementMaxCounts.ContainsKey(NodesElementName))
			{
				throw new InvalidOperationException("Unable to get maximal nodes count");
			}

			if (!elementMaxCounts.ContainsKey(VolumesElementName))
			{
				throw new InvalidOperationException("Unable to get maximal volumes count");
			}

			var maxNodes = elementMaxCounts[NodesElementName];
			var maxVolumes = elementMaxCounts[VolumesElementName];

			elementInfos = new List<ElementLicenseInfo>();

			// Only selected items count. The test below is strict, so reaching exactly the maximum
			// still passes.
			var numberOfNodesToBeManaged = elementCounts[NodesElementName] +
				DiscoveredNodes.Where(n => n.IsSelected).Count();
			var numberOfVolumesToBeManaged = elementCounts[VolumesElementName] +
				DiscoveredVolumes.Where(v => v.IsSelected).Count();

			if (numberOfNodesToBeManaged > maxNodes)
			{
				elementInfos.Add(new ElementLicenseInfo(Resources.LIBCODE_MZ0_24, elementCounts[NodesElementName], numberOfNodesToBeManaged, maxNodes));
			}

			if (numberOfVolumesToBeManaged > maxVolumes)
			{
				elementInfos.Add(new ElementLicenseInfo(Resources.LIBCODE_MZ0_25, elementCounts[VolumesElementName], numberOfVolumesToBeManaged, maxVolumes));
			}

			return (elementInfos.Count == 0);
		}

		public override DiscoveryPluginResultBase GetFilteredPluginResult()
		{
			// Works on a copy so that this instance's lists and selections stay unchanged.
			var managedPluginResult = new CoreDiscoveryPluginResult(this);

			managedPluginResult.DiscoveredNodes.RemoveAll(n => !n.IsSelected);

			// ToDictionary throws if two remaining nodes share a NodeID.
			var validNodes = managedPluginResult.DiscoveredNodes.ToDictionary(item => item.NodeID);
			// A volume survives only if it is selected and its node survived.
			managedPluginResult.DiscoveredVolumes.RemoveAll(v => !v.IsSelected || !validNodes.ContainsKey(v.DiscoveredNodeID));
			// Called on this instance because the loops below read this instance's grouping
			// objects. The copy was made before this call, so its own grouping collections keep
			// their earlier contents.
			MakeSureInitializedMetaObjects();
			// Each grouping object's IsSelected overwrites the flag of every matching poller in
			// the copy. If a poller matches several groups, the last loop to match it wins.
			foreach (var feature in DiscoveredFeature)
			{
				managedPluginResult.DiscoveredPollers.Where(p => p.NetObjectID == feature.ParentNodeId
						&& feature.PollerTypes.Any(k => k == p.PollerType)).Iterate(p => p.IsSelected = feature.IsSelected);
			}
			foreach (var cpumem in DiscoveredCpuAndMemoryObjects.Values)
			{
				managedPluginResult.DiscoveredPollers.Where(p => p.NetObjectID == cpumem.ParentNodeId
						&& (p.PollerType.Contains("Cpu") || p.PollerType.Contains("Memory"))).Iterate(p => p.IsSelected = cpumem.IsSelected);
			}
			foreach (var l2 in DiscoveredLayer2Objects.Values)
			{
				managedPluginResult.DiscoveredPollers.Where(p => p.NetObjectID == l2.ParentNodeId
						&& (p.PollerType.StartsWith("N.Topology_Layer2.", StringComparison.OrdinalIgnoreCase)
						|| p.PollerType.StartsWith("N.Topology_CDP.", StringComparison.OrdinalIgnoreCase)
						|| p.PollerType.StartsWith("N.Topology_LLDP.", StringComparison.OrdinalIgnoreCase)
						|| p.PollerType.StartsWith("N.Topology_STP.", StringComparison.OrdinalIgnoreCase))).Iterate(p => p.IsSelected = l2.IsSelected);
			}
			foreach (var l3 in DiscoveredLayer3Objects.Values)
			{
				managedPluginResult.DiscoveredPollers.Where(p => p.NetObjectID == l3.ParentNodeId
						&& (p.PollerType.StartsWith("N.Topology_Layer3.", StringComparison.OrdinalIgnoreCase)
						|| p.PollerType.StartsWith("N.Topology_Layer3_IpRouting.", StringComparison.OrdinalIgnoreCase))).Iterate(p => p.IsSelected = l3.IsSelected);
			}
			// Only node-attached pollers of removed nodes are dropped. Pollers of other object
			// types, and unselected pollers of kept nodes, stay in the result.
			managedPluginResult.DiscoveredPollers.RemoveAll(p => p.NetObjectType == DiscoveredPoller.DiscoveredNodeNetObjectType && !validNodes.ContainsKey(p.NetObjectID));
			managedPluginResult.DiscoveredMACAddresses.RemoveAll(m => !validNodes.ContainsKey(m.DiscoveredNodeID));
			managedPluginResult.DiscoveredVlans.RemoveAll(v => !validNodes.ContainsKey(v.ParentNodeId));

			return managedPluginResult;
		}

		/// <summary>
		/// Core results depend on no other plugin results, so the sequence is always empty.
		/// </summary>
		public override IEnumerable<DiscoveryPluginResultBase> GetPrerequisites(IEnumerable<DiscoveryPluginResultBase> pluginResults)
		{
			return Enumerable.Empty<DiscoveryPluginResultBase>();
		}
	}
}
