/*
 * Helpers for the VolumeType enum: localized labels, parsing from a member name, and checking
 * whether a type counts as removable.
 */
using System;

using ValteMex.Common.Snmp;
using ValteMex.Internationalization.Extensions;

namespace ValteMex.Common.Snmp
{
    public static class VolumeTypeHelper
    {
        public static string GetLocalizedVolumeType(VolumeType volumeType)
        {
            // Falls back to the enum member's name ("G" format) when LocalizedLabel returns null.
            return volumeType.LocalizedLabel() ?? volumeType.ToString("G");
        }

        public static VolumeType GetVolumeTypeFromName(String volumetype)
        {
            return EnumHelper.GetMemberFromName<VolumeType>(volumetype);
        }

        public static bool IsItRemovableType(VolumeType volumeType)
        {
            bool result = false;

            // Compares the value with each of the three removable types; for example, FloppyDisk
            // gives true, while any type not in the list gives false.
            foreach(VolumeType removableType in GetRemovableTypes())
            {
                result |= (volumeType == removableType);
            }

            return result;
        }

        /// <summary>
        /// Gets volume types that are considered removable.
        /// </summary>
        public static VolumeType[] GetRemovableTypes()
        {
            // Builds a new array on each call, so a caller can change it without affecting other
            // callers.
            return new [] { VolumeType.CompactDisk, VolumeType.FloppyDisk, VolumeType.RemovableDisk };

        }


    }
}
