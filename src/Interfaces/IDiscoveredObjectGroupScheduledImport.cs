namespace ValteMex.Orion.Core.Models.Interfaces
{
    using System;

    /// <summary>
    /// Group of discovered objects imported by a scheduled discovery.
    /// </summary>
    public interface IDiscoveredObjectGroupScheduledImport : IDiscoveredObjectGroup
    {
        Guid ID { get; }
    }
}
