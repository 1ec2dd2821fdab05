namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;

    /// <summary>
    /// Base class defining which settings has been set for discovery plugin. It is an empty class that serves for type safety.
    /// </summary>
    [Serializable]
    public abstract class DiscoveryPluginConfigurationBase
    {
    }
}
