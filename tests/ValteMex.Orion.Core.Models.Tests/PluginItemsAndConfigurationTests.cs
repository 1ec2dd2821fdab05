/*
 * Checks the XML round trip of plugin result collections and copying and type lookup in discovery
 * results and configurations. It also covers DataContractSerializer defaults for members absent
 * from the XML, job context arguments and protocol ordering by preference. The small types at the
 * top are test doubles: a result type whose name the tests rewrite so it cannot load, marker
 * protocols for ordering, and job descriptions found by type. Round-trip tests reuse the fixture
 * from DiscoveryResultTests and check it through AssertSameResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ValteMex.Orion.Core.Models.Credentials;
using ValteMex.Orion.Core.Models.DiscoveredObjects;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.SharedCredentials;
using Xunit;

namespace ValteMex.Orion.Core.Models.Tests
{
    /// <summary>
    /// A result with no discovered objects that filters to itself; its type name is rewritten in
    /// the XML so it can no longer be resolved.
    /// </summary>
    [DataContract(Name = "RetiredPluginResult", Namespace = "http://schemas.valtemex.com/2008/Orion/Tests")]
    public class RetiredPluginResult : DiscoveryPluginResultBase
    {
        public override IEnumerable<IDiscoveredObject> GetDiscoveredObjects()
        {
            return new IDiscoveredObject[0];
        }

        public override DiscoveryPluginResultBase GetFilteredPluginResult()
        {
            return this;
        }
    }

    /// <summary>
    /// Empty protocol types, used only as entries in the technology preference list.
    /// </summary>
    public class IcmpProtocol : IDiscoveredProtocol
    {
    }

    public class SnmpProtocol : IDiscoveredProtocol
    {
    }

    public class WmiProtocol : IDiscoveredProtocol
    {
    }

    /// <summary>
    /// Empty job descriptions, looked up by type in the job context.
    /// </summary>
    public class PingJobDescription : DiscoveryPluginJobDescriptionBase
    {
    }

    public class SnmpJobDescription : DiscoveryPluginJobDescriptionBase
    {
    }

    public class PluginItemsAndConfigurationTests
    {
        /// <summary>
        /// Sets ProfileId 12 on the shared fixture so the read-back can be told apart from a fresh
        /// result.
        /// </summary>
        private static DiscoveryPluginItems<DiscoveryPluginResultBase> CreateItems()
        {
            var result = DiscoveryResultTests.CreateResult();
            result.ProfileId = 12;
            return new DiscoveryPluginItems<DiscoveryPluginResultBase> { result };
        }

        /// <summary>
        /// Passes only if the collection holds one CoreDiscoveryPluginResult whose profile, node
        /// names, second node's IP, volume and nested VLAN item match the fixture.
        /// </summary>
        private static void AssertSameResult(DiscoveryPluginItems<DiscoveryPluginResultBase> items)
        {
            var result = Assert.IsType<CoreDiscoveryPluginResult>(Assert.Single(items));
            Assert.Equal(12, result.ProfileId);
            Assert.Equal(new[] { "router", "switch" }, result.DiscoveredNodes.Select(n => n.SysName));
            Assert.Equal("10.0.0.2", result.DiscoveredNodes[1].IP.ToString());
            Assert.Equal("C:\\", Assert.Single(result.DiscoveredVolumes).VolumeDescription);
            Assert.Equal("users", result.DiscoveredVlans[0].VlanItems[0].Name);
        }

        [Fact]
        public void PluginItems_ToXmlReadsBackFromStringStreamAndXmlReader()
        {
            var xml = CreateItems().ToXml();

            AssertSameResult(new DiscoveryPluginItems<DiscoveryPluginResultBase>(xml));
            // The stream form reads the UTF-8 bytes of the same text.
            AssertSameResult(new DiscoveryPluginItems<DiscoveryPluginResultBase>(new MemoryStream(Encoding.UTF8.GetBytes(xml))));
            AssertSameResult(new DiscoveryPluginItems<DiscoveryPluginResultBase>(XmlReader.Create(new StringReader(xml))));
        }

        [Fact]
        public void PluginItems_ReadFromAReaderStopAtTheirOwnEndElement()
        {
            var xml = CreateItems().ToXml();
            // Drops the XML declaration so the items can sit inside another element, followed by a
            // sibling.
            var reader = XmlReader.Create(new StringReader("<message>" + xml.Substring(xml.IndexOf("?>") + 2) + "<note>after</note></message>"));
            reader.ReadStartElement("message");

            AssertSameResult(new DiscoveryPluginItems<DiscoveryPluginResultBase>(reader));
            // Reading must stop at the items' own end element, leaving the reader on the next
            // sibling.
            Assert.Equal("after", reader.ReadElementContentAsString("note", string.Empty));
        }

        [Fact]
        public void PluginItems_StringConstructorStripsCharactersXmlCannotHold()
        {
            // Inserts U+0001 and U+0019, which XML 1.0 cannot hold, and U+00FD to U+00FF, which it
            // can.
            var xml = CreateItems().ToXml().Replace(">router<", ">rou\u0001ter\u0019<").Replace(">switch<", ">sw\u00fd\u00fe\u00ffitch<");

            var items = new DiscoveryPluginItems<DiscoveryPluginResultBase>(xml);

            // The two control characters are removed and the three Latin-1 characters kept; an
            // empty string gives an empty collection.
            Assert.Equal("router", ((CoreDiscoveryPluginResult)items[0]).DiscoveredNodes[0].SysName);
            Assert.Equal("sw\u00fd\u00fe\u00ffitch", ((CoreDiscoveryPluginResult)items[0]).DiscoveredNodes[1].SysName);
            Assert.Empty(new DiscoveryPluginItems<DiscoveryPluginResultBase>(string.Empty));
        }

        /// <summary>
        /// Rewrites the retired result's assembly-qualified name to one that cannot load; reading
        /// skips that item and keeps the core result.
        /// </summary>
        [Fact]
        public void PluginItems_LeavesOutItemsWhoseTypeNoLongerResolves()
        {
            var items = CreateItems();
            items.Add(new RetiredPluginResult { ProfileId = 3 });
            var retired = typeof(RetiredPluginResult);
            var xml = items.ToXml().Replace(retired.FullName + "," + retired.Assembly.GetName().Name, "Gone.RetiredPluginResult,Gone");

            AssertSameResult(new DiscoveryPluginItems<DiscoveryPluginResultBase>(XmlReader.Create(new StringReader(xml))));
            // An unloadable name in the type list that no item uses does not stop reading either.
            var unusedType = CreateItems().ToXml().Replace("</ArrayOfstring>", "<string>Gone.RetiredPluginResult,Gone</string></ArrayOfstring>");
            AssertSameResult(new DiscoveryPluginItems<DiscoveryPluginResultBase>(XmlReader.Create(new StringReader(unusedType))));
        }

        /// <summary>
        /// The copy holds its own plugin result, so renaming a node in it leaves the source as
        /// built. GetPluginResultOfType gives null when no result has the asked type.
        /// </summary>
        [Fact]
        public void DiscoveryResultBase_CopyIsIndependentAndFindsResultOfType()
        {
            var discovery = new DiscoveryResultBase { ProfileID = 4, EngineId = 2 };
            discovery.PluginResults.Add(CreateItems()[0]);

            var copy = discovery.Copy();
            copy.GetPluginResultOfType<CoreDiscoveryPluginResult>().DiscoveredNodes[0].SysName = "changed";

            Assert.Equal(new[] { 4, 2 }, new[] { copy.ProfileID, copy.EngineId });
            AssertSameResult(discovery.PluginResults);
            Assert.NotSame(discovery.PluginResults[0], copy.PluginResults[0]);
            Assert.Null(copy.GetPluginResultOfType<RetiredPluginResult>());
        }

        /// <summary>
        /// Holds one configuration per type: lookup returns the added instance or null, and a
        /// second one of the same type throws a plain Exception naming that type.
        /// </summary>
        [Fact]
        public void DiscoveryConfiguration_AddsAndGetsPluginConfigurationsByType()
        {
            var configuration = new DiscoveryConfigurationBase();
            Assert.Null(configuration.GetDiscoveryPluginConfiguration<CoreDiscoveryPluginConfiguration>());
            var core = new CoreDiscoveryPluginConfiguration();

            configuration.AddDiscoveryPluginConfiguration(core);

            Assert.Same(core, configuration.GetDiscoveryPluginConfiguration<CoreDiscoveryPluginConfiguration>());
            var error = Assert.Throws<Exception>(() => configuration.AddDiscoveryPluginConfiguration(new CoreDiscoveryPluginConfiguration()));
            Assert.Equal("Plugin configuration of type ValteMex.Orion.Core.Models.Discovery.CoreDiscoveryPluginConfiguration is already contained in discovery configuration.", error.Message);
        }

        /// <summary>
        /// Both helpers get the same two SNMP credential classes. The edit step between them lets a
        /// test mimic XML written without some member.
        /// </summary>
        private static T RoundTrip<T>(T graph, Func<string, string> edit)
        {
            var credentialTypes = new[] { typeof(SnmpCredentialsV2), typeof(SnmpCredentialsV3) };
            return DiscoveredObjectTreeTests.Deserialize<T>(edit(DiscoveredObjectTreeTests.Serialize(graph, credentialTypes)), credentialTypes);
        }

        /// <summary>
        /// Removes every element with that local name at any depth, whatever its namespace.
        /// </summary>
        private static string RemoveElement(string xml, string name)
        {
            var doc = XDocument.Parse(xml);
            doc.Descendants().Where(e => e.Name.LocalName == name).Remove();
            return doc.ToString();
        }

        /// <summary>
        /// DataContractSerializer runs no constructors, so values for members absent from the XML
        /// come from the type itself. Without WmiRetryInterval the default constant is read back,
        /// and without WmiRetries the value is 1.
        /// </summary>
        [Fact]
        public void CoreConfiguration_CredentialsSurviveDataContractSerializer()
        {
            var configuration = new CoreDiscoveryPluginConfiguration { WmiRetries = 4 };
            configuration.Credentials.Add(new SnmpCredentialsV2 { ID = 7, Name = "public", Community = "public" });
            configuration.Credentials.Add(new SnmpCredentialsV3 { Name = "v3", UserName = "admin" });
            configuration.Credentials.Add(new SnmpCredentialsV2 { ID = 9, Community = "private" });

            var read = RoundTrip(configuration, xml => RemoveElement(xml, "WmiRetryInterval"));

            // Credentials keep their order and concrete types. GetCredentialList gives only 7 and
            // 9, leaving out the V3 entry that was given no ID.
            Assert.Equal(new[] { 7, 9 }, read.GetCredentialList());
            Assert.Equal("public", ((SnmpCredentialsV2)read.Credentials[0]).Community);
            Assert.Equal("admin", ((SnmpCredentialsV3)read.Credentials[1]).UserName);
            Assert.Equal(4, read.WmiRetries);
            Assert.Equal(CoreDiscoveryPluginConfiguration.WmiRetryIntervalDefaultValue, read.WmiRetryInterval);
            Assert.Equal(1, RoundTrip(configuration, xml => RemoveElement(xml, "WmiRetries")).WmiRetries);
        }

        /// <summary>
        /// PreferredSnmpVersion is SNMP2c both on a new object and when its element is absent from
        /// the XML; a stored SNMP3 and the port survive.
        /// </summary>
        [Fact]
        public void SnmpConfiguration_PrefersSnmp2cByDefaultAndWhenMissing()
        {
            Assert.Equal(SNMPVersion.SNMP2c, new DiscoveryCommonSnmpConfiguration().PreferredSnmpVersion);
            var configuration = new DiscoveryCommonSnmpConfiguration { PreferredSnmpVersion = SNMPVersion.SNMP3, SnmpPort = 161 };

            Assert.Equal(SNMPVersion.SNMP3, RoundTrip(configuration, xml => xml).PreferredSnmpVersion);
            var read = RoundTrip(configuration, xml => RemoveElement(xml, "PreferredSnmpVersion"));
            Assert.Equal(SNMPVersion.SNMP2c, read.PreferredSnmpVersion);
            Assert.Equal(161u, read.SnmpPort);
        }

        /// <summary>
        /// A null technology preference or SNMP configuration throws ArgumentNullException. The
        /// shorter constructor leaves both thread limits at 0, while the longer one takes them as
        /// its last two arguments, and ProfileId may be null.
        /// </summary>
        [Fact]
        public void JobContext_ChecksArgumentsAndFindsJobDescriptions()
        {
            var preference = new TechnologyPreferenceHelper(new List<Type> { typeof(IcmpProtocol) });
            var snmp = new DiscoveryCommonSnmpConfiguration();
            Assert.Throws<ArgumentNullException>(() => new DiscoveryJobContext(1, 2, 0, TimeSpan.FromSeconds(1), snmp, false, null));
            Assert.Throws<ArgumentNullException>(() => new DiscoveryJobContext(1, 2, 0, TimeSpan.FromSeconds(1), null, false, preference, 4, 8));

            var context = new DiscoveryJobContext(1, 2, 3, TimeSpan.FromSeconds(5), snmp, true, preference);
            var full = new DiscoveryJobContext(1, null, 0, TimeSpan.Zero, snmp, false, preference, 4, 8);
            var ping = new PingJobDescription();
            context.PluginJobDescriptions.Add(ping);

            Assert.Equal(new object[] { 1, 2, 3, TimeSpan.FromSeconds(5), true, false, 0, 0 }, new object[] { context.EngineId, context.ProfileId, context.HopCount,
                context.IcmpTimeout, context.DisableICMP, context.CanceledByUser, context.MaxThreadsInDetectionPhase, context.MaxThreadsInInventoryPhase });
            Assert.Equal(new[] { 4, 8 }, new[] { full.MaxThreadsInDetectionPhase, full.MaxThreadsInInventoryPhase });
            // Job descriptions are found by type, with null when none matches.
            Assert.Same(ping, context.GetDiscoveryPluginJobDescription<PingJobDescription>());
            Assert.Null(context.GetDiscoveryPluginJobDescription<SnmpJobDescription>());
        }

        /// <summary>
        /// A preference list holding string is refused with InvalidOperationException.
        /// OrderProtocols follows the list's type order and puts WmiProtocol, absent from the list,
        /// last. Instances of one type keep their input order.
        /// </summary>
        [Fact]
        public void TechnologyPreference_OrdersKnownProtocolsFirst()
        {
            Assert.Throws<InvalidOperationException>(() => new TechnologyPreferenceHelper(new List<Type> { typeof(string) }));
            var helper = new TechnologyPreferenceHelper(new List<Type> { typeof(SnmpProtocol), typeof(IcmpProtocol) });
            var wmi = new WmiProtocol();
            var icmp = new IcmpProtocol();
            var snmp = new SnmpProtocol();

            Assert.Equal(new IDiscoveredProtocol[] { snmp, icmp, wmi }, helper.OrderProtocols(new IDiscoveredProtocol[] { wmi, icmp, snmp }));
            var secondIcmp = new IcmpProtocol();
            Assert.Equal(new IDiscoveredProtocol[] { snmp, icmp, secondIcmp }, helper.OrderProtocols(new IDiscoveredProtocol[] { icmp, secondIcmp, snmp }));
        }
    }
}
