/*
 * Builds a sample discovery result with two nodes, one volume and four pollers, then uses that one
 * result object four ways, top to bottom. It prints the found objects as an indented tree with
 * selection marks, then prints the nodes and the poller count left after filtering. It then checks
 * the result against licence counts and prints any exceeded elements. Last, it lists the
 * technologies that MEF exports from the library holding ITechnology.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Net;
using ValteMex.Common.Snmp;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;

// A discovery result with two nodes, a volume and a few pollers.
var result = new CoreDiscoveryPluginResult();
result.DiscoveredNodes.Add(new DiscoveredNode { NodeID = 1, SysName = "core-router", IP = IPAddress.Parse("10.0.0.1") });
// Only this node sets IsSelected to false, so it is the one a selection filter can drop.
result.DiscoveredNodes.Add(new DiscoveredNode { NodeID = 2, SysName = "edge-switch", IP = IPAddress.Parse("10.0.0.2"), IsSelected = false });
result.DiscoveredVolumes.Add(new DiscoveredVolume { DiscoveredNodeID = 1, VolumeIndex = 1, VolumeType = VolumeType.FixedDisk, VolumeDescription = "C:\\" });
foreach (var pollerType in new[] { "N.Status.ICMP.Native", "N.Cpu.SNMP.HrProcessorLoad", "N.Topology_Layer3.SNMP.ipNetToMedia" })
{
    result.DiscoveredPollers.Add(new DiscoveredPoller { NetObjectID = 1, NetObjectType = "N", PollerType = pollerType });
}
result.DiscoveredPollers.Add(new DiscoveredPoller { NetObjectID = 2, NetObjectType = "N", PollerType = "N.Status.ICMP.Native" });

var discovery = new DiscoveryResultBase();
discovery.PluginResults.Add(result);

// The tree of what was found.
var tree = new DiscoveredObjectTree(discovery, new IDiscoveredObjectGroup[] { new DiscoveredVolumesGroup("Volumes") },
    new ISelectionType[] { new SelectionType<DiscoveredNode>("Nodes", 1) });
Console.WriteLine("Discovered object tree:");
// Indents two spaces per depth level, so a root printed at depth 1 gets two spaces and its child
// four. A null Children list is treated as empty, which ends the recursion at leaves.
void Print(IDiscoveredObject obj, int depth)
{
    Console.WriteLine("{0}{1} {2}", new string(' ', depth * 2), obj.IsSelected ? "[x]" : "[ ]", obj.DisplayName);
    (obj.Children ?? new List<IDiscoveredObject>()).ForEach(child => Print(child, depth + 1));
}
tree.RootObjects.ForEach(root => Print(root, 1));

// What the user selected.
var filtered = (CoreDiscoveryPluginResult)result.GetFilteredPluginResult();
Console.WriteLine("Selected for import: {0}; pollers kept: {1}",
    string.Join(", ", filtered.DiscoveredNodes.Select(n => n.DisplayName)), filtered.DiscoveredPollers.Count);

// Room in the licence.
List<ElementLicenseInfo> exceeded;
bool allowed = result.CheckLicensingStatusForImport(
    new Dictionary<string, int> { { "Nodes", 9 }, { "Volumes", 0 } },
    new Dictionary<string, int> { { "Nodes", 9 }, { "Volumes", 100 } }, out exceeded);
Console.WriteLine("Import allowed by licence: {0}", allowed);
exceeded.ForEach(e => Console.WriteLine("  {0}: {1} after import, {2} allowed, exceeded by {3}", e.Name, e.Count, e.MaxCount, e.ExceededBy));

// The technologies that MEF finds in the library.
using (var container = new CompositionContainer(new AssemblyCatalog(typeof(ITechnology).Assembly)))
{
    Console.WriteLine("Technologies:");
    // Ordering by TechnologyID keeps the output order independent of the order the catalog finds
    // the exports.
    foreach (var technology in container.GetExportedValues<ITechnology>().OrderBy(t => t.TechnologyID))
    {
        Console.WriteLine("  {0} - {1}", technology.TechnologyID, technology.DisplayName);
    }
}
