/*
 * An empty serializable base type for discovery plugin job descriptions.
 */
using System;

namespace ValteMex.Orion.Core.Models.Discovery
{
    [Serializable]
    public abstract class DiscoveryPluginJobDescriptionBase
    {
    }

}
