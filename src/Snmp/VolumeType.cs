/*
 * Volume kinds numbered 1 to 10 as in the MIB list, plus 0 for an unknown kind. Description
 * attributes hold the spaced display text of the multi-word members; Other and RAM have none.
 */
using System.ComponentModel;

namespace ValteMex.Common.Snmp
{
    /// <summary>
    /// Volume types, the HOST-RESOURCES-MIB hrStorageType kinds.
    /// </summary>
    public enum VolumeType
    {
        /// <summary>
        /// 0 is not one of the MIB kinds; it is the enum's default for a value that was never set.
        /// </summary>
        Unknown = 0,
        Other = 1,
        RAM = 2,
        [Description("Virtual Memory")]
        VirtualMemory = 3,
        [Description("Fixed Disk")]
        FixedDisk = 4,
        [Description("Removable Disk")]
        RemovableDisk = 5,
        [Description("Floppy Disk")]
        FloppyDisk = 6,
        [Description("Compact Disk")]
        CompactDisk = 7,
        [Description("RAM Disk")]
        RamDisk = 8,
        [Description("Flash Memory")]
        FlashMemory = 9,
        [Description("Network Disk")]
        NetworkDisk = 10
    }
}
