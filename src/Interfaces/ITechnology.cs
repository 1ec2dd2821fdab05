/*
 * Interfaces describing a polling technology: its ID, target entity, parent object type, display
 * name, icon and tree order. ITechnologyDiscovery adds no members of its own.
 */
namespace ValteMex.Orion.Core.Models.Interfaces
{
    using System;

    /// <summary>
    /// Polling technology offered for discovered objects.
    /// </summary>
    public interface ITechnology
    {
        string TechnologyID { get; }

        string TargetEntity { get; }

        Type ParentType { get; }

        string DisplayName { get; }

        string Icon { get; }

        int TreeOrder { get; }
    }

    public interface ITechnologyDiscovery : ITechnology
    {
    }
}
