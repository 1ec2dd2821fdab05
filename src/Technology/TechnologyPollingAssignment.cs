/*
 * Links one net object to a technology polling ID with an enabled flag. A new assignment defaults
 * to enabled, with an empty ID and object 0, and the copy constructor copies all three values.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Technology
{
	[Serializable]
	[DataContract(Name = "TechnologyPollingAssignment",Namespace="http://schemas.valtemex.com/2008/Orion")]
	public class TechnologyPollingAssignment
	{
		[DataMember]
		public int NetObjectID { get; set; }

		[DataMember]
		public bool Enabled { get; set; }

		[DataMember]
		public string TechnologyPollingID { get; set; }

		public TechnologyPollingAssignment()
		{
			TechnologyPollingID = string.Empty;
			NetObjectID = 0;
			Enabled = true;
		}

		public TechnologyPollingAssignment(TechnologyPollingAssignment source)
		{
			NetObjectID = source.NetObjectID;
			Enabled = source.Enabled;
			TechnologyPollingID = source.TechnologyPollingID;
		}
	}
}
