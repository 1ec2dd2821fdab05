using System.ComponentModel.Composition;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Models.Interfaces;
using RES = ValteMex.Orion.Core.Strings.Resources;

namespace ValteMex.Orion.Core.Models.DiscoveredObjects
{
	/// <summary>
	/// Provides information about CPU and Memory discovery group
	/// </summary>
	[Export(typeof(ITechnology))]
	public class TechnologyCpuAndMemory : TechnologyBase<DiscoveredNode>
	{
		/// <summary>
		/// Gets the technology ID
		/// </summary>
		/// <value>The technology ID.</value>
		public override string TechnologyID
		{
			get
			{
				// Exported through MEF under ITechnology, so it is found by contract. This fixed
				// ID string is what other code compares against.
				return "Node.CpuAndMemory";
			}
		}

		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value>The display name.</value>
		public override string DisplayName
		{
			get { return RES.LIBCODE_TM0_18; }
		}

		/// <summary>
		/// Gets the icon URL.
		/// </summary>
		/// <value>The icon.</value>
		public override string Icon
		{
			// Verbatim literal, so the path is used exactly as written.
			get { return @"/NetPerfmon/images/Volumes/RAM.gif"; }
		}
	}
}
