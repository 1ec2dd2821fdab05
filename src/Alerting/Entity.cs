using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Alerting
{
	/// <summary>
	/// Base entity class
	/// </summary>
	[DataContract]
	public class Entity
	{
		/// <summary>
		/// Gets or sets internal name of alert object
		/// </summary>
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets display name of alert object
		/// </summary>
		[DataMember]
		public string DisplayName { get; set; }

		/// <summary>
		/// Gets or sets object type of alert object
		/// </summary>
		[DataMember]
		public string ObjectType { get; set; }
	}
}
