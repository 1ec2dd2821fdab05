using System;

namespace ValteMex.Orion.Core.Models.Enums
{
	/// <summary>
	/// Import status of a discovered net object; the flags combine.
	/// </summary>
	[Flags]
	public enum NetObjectStatus
	{
		Nothing = 0,
		New = 1,
		Changed = 2,
		Imported = 4,
		Ignored = 8
	}

	public static class ImportStatusCompare
	{
		/// <summary>
		/// True only when every bit of condition is set in status. Passing Nothing as the condition
		/// always gives true.
		/// </summary>
		public static bool Contains(this NetObjectStatus status, NetObjectStatus condition)
		{
			return (status & condition) == condition;
		}
	}
}
