/*
 * Gives a discovered object the ID of its polling technology.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
    public interface IDiscoveredObjectWithTechnology
    {
        string TechnologyPollingID { get; }
    }
}
