namespace ValteMex.Orion.Core.Models.Interfaces
{
    /// <summary>
    /// Kind of object that the user can select in the discovered object tree.
    /// </summary>
    public interface ISelectionType
    {
        string DisplayName { get; set; }

        /// <summary>
        /// Unsigned, so an order is never negative and starts at zero.
        /// </summary>
        uint Order { get; set; }

        string TypeName { get; }

        SelectActionType ActionType { get; set; }
    }

    public enum SelectActionType
    {
        Select = 0,
        Deselect = 1
    }
}
