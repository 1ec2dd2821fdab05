/*
 * Discovery settings for one profile and engine. Plugin configurations are kept at most one per
 * exact runtime type: AddDiscoveryPluginConfiguration enforces this, and
 * GetDiscoveryPluginConfiguration looks one up by type.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Discovery
{
	[Serializable]
    [DataContract(Name = "DiscoveryConfigurationBase", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class DiscoveryConfigurationBase
	{
		[DataMember]
		public int? ProfileId { get; set; }

        [DataMember] 
        public int EngineId { get; set; }

		[DataMember]
		public DiscoveryPluginItems<DiscoveryPluginConfigurationBase> PluginConfigurations { get; set; }

		public T GetDiscoveryPluginConfiguration<T>() where T : DiscoveryPluginConfigurationBase
		{
			// OfType also matches subclasses of T, so asking for a base type returns the first
			// derived configuration in the list; the result is null when nothing matches.
			var results = PluginConfigurations.OfType<T>();
			if (results.Count() > 0)
			{
				return results.First();
			}
			return null;
		}

		public void AddDiscoveryPluginConfiguration(DiscoveryPluginConfigurationBase configuration)
		{
			Type configurationType = configuration.GetType();

			foreach (DiscoveryPluginConfigurationBase existingConfiguration in PluginConfigurations)
			{
				// Only exact runtime types are compared, so a base configuration and one derived
				// from it can both be added; a null configuration throws at the GetType call
				// above.
				if (existingConfiguration.GetType().Equals(configuration.GetType()))
				{
					throw new Exception(string.Format("Plugin configuration of type {0} is already contained in discovery configuration.", configurationType));
				}
			}
			PluginConfigurations.Add(configuration);
		}

		public DiscoveryConfigurationBase()
		{
			// ProfileId starts at 0, not null.
			ProfileId = 0;
			EngineId = 0;
			PluginConfigurations = new DiscoveryPluginItems<DiscoveryPluginConfigurationBase>();
		}
	}
}
