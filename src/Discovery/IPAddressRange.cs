/*
 * Serializable pair of strings for the first and last address of a range; nothing here parses or
 * checks them.
 */
using System;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.Core.Models.Discovery
{
	[Serializable]
	public class IPAddressRange
	{
		public string RangeBegin { get; set; }

		public string RangeEnd { get; set; }
	}
}
