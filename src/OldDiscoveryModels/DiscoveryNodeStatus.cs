/*
 * Status enums for discovered nodes, volumes and interfaces, plus an extension method that tests
 * node status flags.
 */
using System;

namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    /// <summary>
    /// Status of a discovered node; the flags combine.
    /// </summary>
    [Flags]
    public enum DiscoveryNodeStatus
    {
        Nothing = 0,
        New = 1,
        Changed = 2,
        Imported = 4,
        Ignored = 8
    }

    public enum DiscoveryVolumeStatus
    {
        Nothing = 0
    }

    public enum DiscoveryInterfaceStatus
    {
        Nothing = 0
    }

    public static class DiscoveryNodeStatusCompare
    {
        /// <summary>
        /// True only when every bit of condition is set in status; for example, New|Imported
        /// contains Imported, and any status contains Nothing because zero masks to zero.
        /// </summary>
        public static bool Contains(this DiscoveryNodeStatus status, DiscoveryNodeStatus condition)
        {
            return (status & condition) == condition;
        }
    }
}
