/*
 * Runtime settings for one discovery job: engine and profile, hop count, ICMP timeout and on/off
 * switch, SNMP configuration, technology preferences, per-phase thread limits, and plugin job
 * descriptions added after construction. Both constructors require the SNMP configuration and the
 * technology preference. The shorter constructor passes 0 for both thread limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace ValteMex.Orion.Core.Models.Discovery
{
	public class DiscoveryJobContext
	{
	    public int EngineId { get; set; }
		public int? ProfileId { get; set; }
		public int HopCount { get; set; }
        public TimeSpan IcmpTimeout { get; set; }
        public DiscoveryCommonSnmpConfiguration SnmpConfiguration { get; set; }
	    public bool DisableICMP { get; set; }
        public bool CanceledByUser { get; set; }
        public bool VulnerabilityCheckDisabled { get; set; }
		public TechnologyPreferenceHelper TechnologyPreference { get; set; }
        /// <summary>
        /// The list is created once in the constructor, and the private setter means callers add to
        /// it rather than replace it.
        /// </summary>
        public List<DiscoveryPluginJobDescriptionBase> PluginJobDescriptions { get; private set; }
        public int MaxThreadsInDetectionPhase { get; set; }
        public int MaxThreadsInInventoryPhase { get; set; }

        public T GetDiscoveryPluginJobDescription<T>() where T : DiscoveryPluginJobDescriptionBase
        {
            // Returns the first description of type T or of a subtype, or null if there is none.
            var results = PluginJobDescriptions.OfType<T>();
            if (results.Count() > 0)
            {
                return results.First();
            }
            return null;
        }

		public DiscoveryJobContext(int engineId, int? profileId, int hopCount, TimeSpan icmpTimeout, DiscoveryCommonSnmpConfiguration snmpConfiguration, bool disableICMP, TechnologyPreferenceHelper technologyPreference) : this(engineId, profileId, hopCount, icmpTimeout, snmpConfiguration, disableICMP, technologyPreference, 0, 0)
		{
		}

	    public DiscoveryJobContext(int engineId, int? profileId, int hopCount, TimeSpan icmpTimeout, DiscoveryCommonSnmpConfiguration snmpConfiguration, bool disableICMP, TechnologyPreferenceHelper technologyPreference, int maxThreadsInDetectionPhase, int maxThreadsInInventoryPhase)
		{
			// The two reference arguments are checked before anything is stored; the numeric
			// arguments are stored as given.
			if (technologyPreference == null)
				throw new ArgumentNullException("technologyPreference");
			if (snmpConfiguration == null)
				throw new ArgumentNullException("snmpConfiguration");


            // CanceledByUser and VulnerabilityCheckDisabled both start false, but only
            // CanceledByUser is set here explicitly.
            this.CanceledByUser = false;
			this.EngineId = engineId;
			this.ProfileId = profileId;
            this.HopCount = hopCount;
            this.IcmpTimeout = icmpTimeout;
		    this.DisableICMP = disableICMP;
		    this.PluginJobDescriptions = new List<DiscoveryPluginJobDescriptionBase>();
		    this.TechnologyPreference = technologyPreference;
		    this.SnmpConfiguration = snmpConfiguration;

		    this.MaxThreadsInDetectionPhase = maxThreadsInDetectionPhase;
		    this.MaxThreadsInInventoryPhase = maxThreadsInInventoryPhase;
		}
	}
}
