/*
 * Lets a group report whether selection is disabled and which selection mode it uses.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
    using ValteMex.Orion.Core.Models.Enums;

    public interface IDiscoveredObjectGroupWithSelectionMode
    {
        bool SelectionDisabled { get; }

        GroupSelectionMode SelectionMode { get; }
    }
}
