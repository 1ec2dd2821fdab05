using System.Runtime.Serialization;
using ValteMex.Orion.Core.Models.Interfaces;
using ValteMex.Orion.Core.Strings;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	/// <summary>
	/// Discovered node information
	/// </summary>
	[DataContract(Name = "DCSRICMP", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	[System.Serializable]
	public class DiscoveredStatusResponseTimeIcmp : DiscoveredNodeFeature
	{
		/// <summary>
		/// These names are compared with == against DiscoveredPoller.PollerType. A match attaches
		/// this feature to a node, and the feature's selection is then copied onto those pollers.
		/// </summary>
		public override string[] PollerTypes
		{
			get
			{
				// Returns a new array on every get, so callers cannot alter the list for other
				// callers.
				return
					new[]
					{
						"N.Status.ICMP.Native",
						"N.ResponseTime.ICMP.Native"
					};
			}
		}

		/// <summary>
		/// Gets the technology polling ID.
		/// </summary>
		/// <value>The technology polling ID.</value>
		public override string TechnologyPollingID
		{
			get
			{
				return "Core.Node.StatusResponseTime.Icmp";
			}
		}

		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value>The display name.</value>
		public override string DisplayName
		{
			get
			{
				return Resources.LIBCODE_ET0_02;
			}
		}

		/// <summary>
		/// Gets the icon URL.
		/// </summary>
		/// <value>The icon.</value>
		public override string Icon
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Gets the display order.
		/// </summary>
		/// <value>The display order.</value>
		public override int DisplayOrder
		{
			get
			{
				// Lower values are presumably listed earlier; the ICMP feature uses 1.
				return 1;
			}
		}
	}
}
