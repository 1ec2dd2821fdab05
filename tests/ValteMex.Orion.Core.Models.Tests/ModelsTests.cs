/*
 * Checks smaller discovery models: subnet parsing and class lookup, SNMP credential copying and
 * matching, and job and import progress arithmetic. It also covers copy and clone behaviour of the
 * older node and result types, interface caption rules, and helpers for status flags and volume
 * types. Each test builds its own objects and reads computed properties, so no state is shared
 * between tests.
 */
using System;
using System.Linq;
using System.Net;
using ValteMex.Common.Snmp;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.OldDiscoveryModels;
using Xunit;

namespace ValteMex.Orion.Core.Models.Tests
{
    public class ModelsTests
    {
        /// <summary>
        /// The constructor trims the text, drops leading zeros in each octet and clears the host
        /// bits, so the last octet 77 becomes 0.
        /// </summary>
        [Fact]
        public void Subnet_IsMaskedNormalisedAndClassified()
        {
            var subnet = new Subnet(" 192.168.001.77 ", "255.255.255.0");

            Assert.Equal("192.168.1.0", subnet.SubnetIP);
            Assert.Equal("255.255.255.0", subnet.SubnetMask);
            Assert.True(subnet.Selected);
            Assert.Equal("Class C network 192.168.1.0, mask 255.255.255.0", subnet.SubnetClass);
            // SubnetID's high 32 bits match SubnetClassID in this class C case, and its low 32
            // bits are the mask FFFFFF00.
            Assert.Equal(0xC0A80100u, subnet.SubnetClassID);
            Assert.Equal(0xC0A80100FFFFFF00ul, subnet.SubnetID);
            Assert.True(subnet.AdressInSubnet(IPAddress.Parse("192.168.1.200")));
            Assert.False(subnet.AdressInSubnet(IPAddress.Parse("192.168.2.1")));
            // Equality and hash code ignore the Selected flag and which host address was given, as
            // long as it falls in the same network.
            Assert.Equal(subnet, new Subnet("192.168.1.1", "255.255.255.0", false));
            Assert.Equal(subnet.GetHashCode(), new Subnet("192.168.1.1", "255.255.255.0", false).GetHashCode());
            // A shorter mask makes a different subnet.
            Assert.NotEqual(subnet, new Subnet("192.168.1.1", "255.255.0.0"));
        }

        /// <summary>
        /// The class comes from the first octet, not the given mask: first octet 10 with a 16-bit
        /// mask still reports Class A with an 8-bit mask, and SubnetClassID is the class network.
        /// </summary>
        [Fact]
        public void Subnet_ClassesAndRefusals()
        {
            var a = new Subnet("10.20.30.40", "255.255.0.0");
            var b = new Subnet("172.16.5.6", "255.255.255.0");
            uint mask;

            Assert.Equal("Class A network 10.0.0.0, mask 255.0.0.0", a.SubnetClass);
            Assert.Equal(0x0A000000u, a.SubnetClassID);
            Assert.Equal("Class B network 172.16.0.0, mask 255.255.0.0", b.SubnetClass);
            // GetSubnetClass returns the class letter and passes the class's default mask out:
            // first octet 200 gives C and FFFFFF00.
            Assert.Equal("C", Subnet.GetSubnetClass("200.1.1.1", out mask));
            Assert.Equal(0xFFFFFF00u, mask);
            // First octet 230 gets no class, and the constructor refuses first octet 224 with
            // ArgumentOutOfRangeException.
            Assert.Null(Subnet.GetSubnetClass("230.1.1.1", out mask));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Subnet("224.0.0.1", "255.255.255.0"));
            // AdressInSubnet takes only IPv4: null throws ArgumentNullException and an IPv6
            // address throws ArgumentException.
            Assert.Throws<ArgumentNullException>(() => a.AdressInSubnet(null));
            Assert.Throws<ArgumentException>(() => a.AdressInSubnet(IPAddress.IPv6Loopback));
        }

        /// <summary>
        /// Copy constructors keep ID, Name and Version. Match is false for null, for a credential
        /// of the other version, and for a V2 with another community.
        /// </summary>
        [Fact]
        public void SnmpCredentials_MatchAndCopy()
        {
            var v2 = new SnmpCredentialsV2 { ID = 1, Name = "public", Community = "public" };
            var v3 = new SnmpCredentialsV3 { ID = 2, Name = "v3", UserName = "admin", Context = "ctx", AuthenticationType = SNMPv3AuthType.SHA1,
                AuthenticationPassword = "secret", PrivacyType = SNMPv3PrivacyType.AES128, PrivacyPassword = "hidden", AuthenticationKeyIsPassword = true };

            var v2Copy = new SnmpCredentialsV2(v2);
            var v3Copy = new SnmpCredentialsV3(v3);

            Assert.Equal(new object[] { 1, "public", SNMPVersion.SNMP2c }, new object[] { v2Copy.ID, v2Copy.Name, v2Copy.Version });
            Assert.True(v2.Match(v2Copy));
            Assert.False(v2.Match(new SnmpCredentialsV2 { Community = "private" }));
            Assert.False(v2.Match(v3));
            Assert.False(v2.Match(null));
            Assert.Equal(new object[] { 2, "v3", SNMPVersion.SNMP3 }, new object[] { v3Copy.ID, v3Copy.Name, v3Copy.Version });
            Assert.True(v3.Match(v3Copy));
            // PrivacyKeyIsPassword takes part in V3 matching: setting it on the copy alone breaks
            // the match.
            v3Copy.PrivacyKeyIsPassword = true;
            Assert.False(v3.Match(v3Copy));
            Assert.False(v3.Match(v2));
            Assert.False(v3.Match(null));
        }

        /// <summary>
        /// No authentication gives NoAuthNoPriv, authentication without privacy gives AuthNoPriv,
        /// and both give AuthPriv.
        /// </summary>
        [Theory]
        [InlineData(SNMPv3AuthType.None, SNMPv3PrivacyType.None, SnmpAuthenticationLevel.NoAuthNoPriv)]
        [InlineData(SNMPv3AuthType.MD5, SNMPv3PrivacyType.None, SnmpAuthenticationLevel.AuthNoPriv)]
        [InlineData(SNMPv3AuthType.SHA1, SNMPv3PrivacyType.DES56, SnmpAuthenticationLevel.AuthPriv)]
        public void SnmpCredentialsV3_AuthenticationLevel(SNMPv3AuthType auth, SNMPv3PrivacyType privacy, SnmpAuthenticationLevel expected)
        {
            Assert.Equal(expected, new SnmpCredentialsV3 { AuthenticationType = auth, PrivacyType = privacy }.AuthenticationLevel);
        }

        /// <summary>
        /// Fixes one total hop and ten elements, so only the phase, hop and processed count vary.
        /// </summary>
        private static OrionDiscoveryJobProgressInfo Progress(DiscoveryPhase phase, int hop, int processed)
        {
            return new OrionDiscoveryJobProgressInfo { TotalHopCount = 1, TotalElementCount = 10, HopNumber = hop, ProcessedElementCount = processed,
                Status = new DiscoveryComplexStatus(DiscoveryStatus.Unknown, "running", phase) };
        }

        /// <summary>
        /// Each hop is worth 100, and TotalHopCount 1 means hops 0 and 1, so the total is 200.
        /// Within a hop, Detection spans 0–30, Inventory 30–90 and Processing 90–100, scaled by
        /// processed over total elements. For example, 5 of 10 gives 15, 60 and 95, and hop 1 adds
        /// 100 to these.
        /// </summary>
        [Fact]
        public void JobProgress_PrimaryGrowsThroughPhasesAndHops()
        {
            Assert.Equal(200, Progress(DiscoveryPhase.Detection, 0, 0).TotalPrimary);
            Assert.Equal(new[] { 0, 15, 30, 60, 90, 95, 100, 100, 200 }, new[]
            {
                Progress(DiscoveryPhase.Detection, 0, 0), Progress(DiscoveryPhase.Detection, 0, 5), Progress(DiscoveryPhase.Inventory, 0, 0),
                Progress(DiscoveryPhase.Inventory, 0, 5), Progress(DiscoveryPhase.Processing, 0, 0), Progress(DiscoveryPhase.Processing, 0, 5),
                Progress(DiscoveryPhase.Processing, 0, 10), Progress(DiscoveryPhase.Detection, 1, 0), Progress(DiscoveryPhase.Processing, 1, 10)
            }.Select(p => p.Primary));
            // An Unknown phase adds nothing within the hop, leaving just the 100 of the finished
            // hop 0.
            Assert.Equal(100, Progress(DiscoveryPhase.Unknown, 1, 10).Primary);
        }

        /// <summary>
        /// Counts add up per name, so 2 + 3 gives 5 nodes. A null or empty name throws
        /// InvalidOperationException.
        /// </summary>
        [Fact]
        public void JobProgress_CountsDiscoveredObjects()
        {
            var progress = new OrionDiscoveryJobProgressInfo();
            progress.IncreaseDiscoveredObjectsCount("Nodes", 2);
            progress.IncreaseDiscoveredObjectsCount("Nodes", 3);
            progress.IncreaseDiscoveredObjectsCount("Volumes", 1);

            Assert.Equal(5, progress.DiscoveredNetObjects["Nodes"]);
            Assert.Equal(1, progress.DiscoveredNetObjects["Volumes"]);
            Assert.Throws<InvalidOperationException>(() => progress.IncreaseDiscoveredObjectsCount(null, 1));
            Assert.Throws<InvalidOperationException>(() => progress.IncreaseDiscoveredObjectsCount(string.Empty, 1));
            // A new progress object has an Unknown status with an empty message.
            Assert.Equal("Unknown - ", progress.Status.ToString());
        }

        /// <summary>
        /// The copy gets its own log builder, so appends to one never show in the other.
        /// </summary>
        [Fact]
        public void ImportProgress_CopyDoesNotShareTheLog()
        {
            var progress = new DiscoveryImportProgressInfo { PhaseName = "Import", OverallProgress = 0.5 };
            progress.LogBuilder.Append("Importing nodes.");

            var copy = new DiscoveryImportProgressInfo(progress);
            copy.LogBuilder.Append(" Done.");

            Assert.Equal("Importing nodes.", progress.NewLogText);
            Assert.Equal("Importing nodes. Done.", copy.NewLogText);
            Assert.Equal(new object[] { "Import", 0.5 }, new object[] { copy.PhaseName, copy.OverallProgress });
            // NewLogText is backed by LogBuilder: setting it replaces the builder's content.
            progress.NewLogText = "Restarted.";
            Assert.Equal("Restarted.", progress.LogBuilder.ToString());
        }

        /// <summary>
        /// The copy constructor takes the identity fields and NodeStatus but not Volumes. Clone
        /// copies the volumes and gives the groups their own list and instances.
        /// </summary>
        [Fact]
        public void DiscoveryNode_CopiesClonesAndFindsGroups()
        {
            var node = new DiscoveryNode(1, 2, 3, "router", "10.0.0.1");
            // After construction the node has status Nothing, ManagedNodeId -1, nothing loaded,
            // the minimum timestamp and an empty vendor type.
            Assert.Equal(new object[] { DiscoveryNodeStatus.Nothing, -1, false, DateTime.MinValue, string.Empty }, new object[] { node.NodeStatus, node.ManagedNodeId, node.InterfacesVolumesLoaded, node.TimeStamp, node.VendorType });
            var groupId = Guid.NewGuid();
            node.Groups.Add(new DiscoveryItemGroup { GroupID = groupId, TotalCount = 4 });
            node.Volumes.Add(new DiscoveryVolume(1, VolumeType.FixedDisk, "C:\\", DiscoveryVolumeStatus.Nothing));
            node.NodeStatus = DiscoveryNodeStatus.New | DiscoveryNodeStatus.Changed;

            var copy = new DiscoveryNode(node);
            var clone = node.Clone();
            clone.Groups[0].TotalCount = 9;
            clone.Groups.Add(new DiscoveryItemGroup());

            Assert.Equal(new object[] { 1, 2, 3, "router", "10.0.0.1", node.NodeStatus }, new object[] { copy.EngineID, copy.ProfileID, copy.NodeID, copy.Name, copy.IPAddress, copy.NodeStatus });
            Assert.Empty(copy.Volumes);
            Assert.Equal("C:\\", Assert.Single(clone.Volumes).VolumeDescription);
            // Changing and adding groups on the clone leaves the source's group at 4 and its list
            // at one entry.
            Assert.Equal(4, node.GetGroup(groupId).TotalCount);
            Assert.Single(node.Groups);
            // GetGroup throws InvalidOperationException for an unknown ID.
            Assert.Throws<InvalidOperationException>(() => node.GetGroup(Guid.NewGuid()));
        }

        /// <summary>
        /// A non-empty alias follows the name after a dot separator, and an empty alias puts the
        /// description there instead. With a null alias, a description unlike the name is joined to
        /// the name by a dash. If they differ only by a hyphen for the space, the description
        /// stands alone. An empty description leaves just the name.
        /// </summary>
        [Theory]
        [InlineData("Gi1/0/3", "1/0/3", "uplink", "1/0/3 · uplink")]
        [InlineData("Gi1/0/3", "1/0/3", "", "1/0/3 · Gi1/0/3")]
        [InlineData("eth0", "eth0", "uplink", "eth0 · uplink")]
        [InlineData("Intel PRO/1000", "eth0", null, "Intel PRO/1000 - eth0")]
        [InlineData("GigaEthernet 0/1", "GigaEthernet-0/1", null, "GigaEthernet 0/1")]
        [InlineData("", "eth1", null, "eth1")]
        public void DiscoveryInterface_Caption(string description, string name, string alias, string expected)
        {
            Assert.Equal(expected, DiscoveryInterface.GetInterfaceCaption(description, name, alias));
            // The constructor computes the same caption from its description, name and alias
            // arguments.
            Assert.Equal(expected, new DiscoveryInterface(1, 6, description, "up", DiscoveryInterfaceStatus.Nothing, name, "00:11", alias).InterfaceCaption);
        }

        /// <summary>
        /// The older result's copy constructor keeps ProfileID and EngineId but starts with no
        /// nodes. Contains on status flags is true only when every bit of the argument is set in
        /// the value.
        /// </summary>
        [Fact]
        public void OldModels_VolumeResultAndStatusFlags()
        {
            var result = new DiscoveryResult(5) { EngineId = 2 };
            result.DiscoveryNodes.Add(new DiscoveryNode(2, 5, 1, "router", "10.0.0.1"));
            var copy = new DiscoveryResult(result);

            Assert.Equal("Fixed Disk", new DiscoveryVolume(1, VolumeType.FixedDisk, "C:\\", DiscoveryVolumeStatus.Nothing).VolumeTypeDescription);
            Assert.Equal(new[] { 5, 2 }, new[] { copy.ProfileID, copy.EngineId });
            Assert.Empty(copy.DiscoveryNodes);
            Assert.True((NetObjectStatus.New | NetObjectStatus.Imported).Contains(NetObjectStatus.Imported));
            Assert.False(NetObjectStatus.New.Contains(NetObjectStatus.New | NetObjectStatus.Changed));
            Assert.True((DiscoveryNodeStatus.Changed | DiscoveryNodeStatus.Ignored).Contains(DiscoveryNodeStatus.Ignored));
            Assert.False(DiscoveryNodeStatus.Changed.Contains(DiscoveryNodeStatus.Imported));
        }

        /// <summary>
        /// Where keeps the order of Enum.GetValues, so the removable types appear in enum order.
        /// </summary>
        [Fact]
        public void VolumeTypeHelper_NamesAndRemovableTypes()
        {
            Assert.Equal("Fixed Disk", VolumeTypeHelper.GetLocalizedVolumeType(VolumeType.FixedDisk));
            Assert.Equal("RAM", VolumeTypeHelper.GetLocalizedVolumeType(VolumeType.RAM));
            Assert.Equal(VolumeType.NetworkDisk, VolumeTypeHelper.GetVolumeTypeFromName("NetworkDisk"));
            Assert.Equal(new[] { VolumeType.RemovableDisk, VolumeType.FloppyDisk, VolumeType.CompactDisk },
                Enum.GetValues<VolumeType>().Where(VolumeTypeHelper.IsItRemovableType));
        }
    }
}
