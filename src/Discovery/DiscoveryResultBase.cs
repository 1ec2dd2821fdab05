/*
 * Discovery result for one profile and engine holding plugin results. GetPluginResultOfType
 * returns the first result assignable to T, or null. Copy makes a deep copy by writing the object
 * with the data contract serializer and reading it back.
 */
using System;
using System.Runtime.Serialization;
using ValteMex.Common.IO;

namespace ValteMex.Orion.Core.Models.Discovery
{
	[Serializable]
	public class DiscoveryResultBase
	{
		[DataMember]
		public int ProfileID { get; set; }

		[DataMember]
		public int EngineId { get; set; }

		[DataMember]
		public bool DuplicateNodesFromOtherPollingEngines { get; set; }

		[DataMember]
		public DiscoveryPluginItems<DiscoveryPluginResultBase> PluginResults { get; private set; }

		public T GetPluginResultOfType<T>() where T : DiscoveryPluginResultBase
		{
			foreach (DiscoveryPluginResultBase pluginResult in PluginResults)
			{
				if (pluginResult is T)
				{
					return (T)pluginResult;
				}
			}
			return null;
		}

		public DiscoveryResultBase()
		{
			EngineId = 0;
			PluginResults = new DiscoveryPluginItems<DiscoveryPluginResultBase>();
		}

		public DiscoveryResultBase Copy()
		{
			// The serializer is built for the runtime type, so a subclass is copied as that
			// subclass, and only members marked as data members carry over.
			DataContractSerializer dataContractSerializer = new DataContractSerializer(GetType());

			using (DynamicStream stream = new DynamicStream())
			{
				dataContractSerializer.WriteObject(stream, this);
				// The stream is rewound to its start so that ReadObject reads what was just
				// written.
				stream.Seek(0L, System.IO.SeekOrigin.Begin);
				return dataContractSerializer.ReadObject(stream) as DiscoveryResultBase;
			}
		}
	}
}
