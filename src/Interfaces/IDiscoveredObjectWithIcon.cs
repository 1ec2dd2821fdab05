/*
 * Gives a discovered object the path of an icon to show.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
    public interface IDiscoveredObjectWithIcon
    {
        string Icon { get; }
    }
}
