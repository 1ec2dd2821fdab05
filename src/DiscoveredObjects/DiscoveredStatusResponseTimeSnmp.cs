/*
 * A node feature for status and response time polled over SNMP. It names two native SNMP poller
 * types, a technology polling ID and a localized display name, and it has an empty icon. Parent
 * matching, cloning and display order come unchanged from DiscoveredNodeFeature.
 */
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Name = "DCSRSNMP", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveredStatusResponseTimeSnmp : DiscoveredNodeFeature
    {
        #region DiscoveredObject implementation

        public override string[] PollerTypes
        {
            // A new array is built on every call, so a caller that changes it does not affect
            // other callers.
            get { return new[] {"N.Status.SNMP.Native", "N.ResponseTime.SNMP.Native"}; }
        }

        public override string TechnologyPollingID
        {
            get { return "Core.Node.StatusResponseTime.Snmp"; }
        }

        public override string DisplayName
        {
            get { return Resources.LIBCODE_ET0_03; }
        }

        #endregion

        #region IDiscoveredObjectWithIcon implementation

        /// <inheritdoc />
        public override string Icon
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
