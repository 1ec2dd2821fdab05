using System;
using System.Runtime.Serialization;
using RES = ValteMex.Orion.Core.Strings.Resources;

namespace ValteMex.Orion.Core.Models.Discovery
{
	/// <summary>
	/// Route table information
	/// </summary>
	[Serializable]
	[DataContract(Name = "RouteTableData", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class RouteTableData : IEquatable<RouteTableData>
	{
		/// <summary>
		/// Destination route - SnmpOid.RFC1213_MIB.ipRouteDest
		/// </summary>
		[DataMember(Name = "IpRouteDest")]
		public string IpRouteDest { get; set; }

		/// <summary>
		/// ID of interface where the route arrived to router
		/// </summary>
		[DataMember(Name = "IpRouteIfIndex")]
		public int IpRouteIfIndex { get; set; }

		/// <summary>
		/// Route type ( 3-direct, 4-indirect)
		/// </summary>
		[DataMember(Name = "IpRouteType")]
		public int IpRouteType { get; set; }

		/// <summary>
		/// Mask of the route - SnmpOid.RFC1213_MIB.ipRouteMask
		/// </summary>
		[DataMember(Name = "IpRouteMask")]
		public string IpRouteMask { get; set; }

		/// <summary>
		/// Address of the next hop of this route
		/// </summary>
		[DataMember(Name = "IpRouteNextHop")]
		public string IpRouteNextHop { get; set; }

		/// <summary>
		/// Integrity equal
		/// </summary>
		/// <param name="other">second RouteTableData</param>
		/// <returns>true if equals, false otherwise</returns>
		public bool Equals(RouteTableData other)
		{
			return IpRouteDest == other.IpRouteDest
			       && IpRouteType == other.IpRouteType
			       && IpRouteIfIndex == other.IpRouteIfIndex
			       && IpRouteMask == other.IpRouteMask
			       && IpRouteNextHop == other.IpRouteNextHop;
		}
	}
}
