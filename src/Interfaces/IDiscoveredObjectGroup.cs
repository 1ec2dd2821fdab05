namespace ValteMex.Orion.Core.Models.Interfaces
{
    /// <summary>
    /// Group of discovered objects placed under each parent it belongs to.
    /// </summary>
    public interface IDiscoveredObjectGroup : IDiscoveredObject
    {
        IDiscoveredObjectGroup CopyGroup();

        bool IsMyGroupedObjectType(IDiscoveredObject discoveredObject);
    }
}
