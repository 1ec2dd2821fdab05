/*
 * Serializable holder for a list of discovery plugin infos. The constructor creates an empty list
 * so callers can add to it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Alerting;


namespace ValteMex.Orion.Core.Models.Discovery
{
	[DataContract(Name = "DiscoveryPluginInfoCollection", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
	public class DiscoveryPluginInfoCollection
	{
	    [DataMember]
	    public List<DiscoveryPluginInfo> PluginInfos { get; set; }

	    public DiscoveryPluginInfoCollection()
	    {
	        PluginInfos = new List<DiscoveryPluginInfo>();
	    }
	}
}
