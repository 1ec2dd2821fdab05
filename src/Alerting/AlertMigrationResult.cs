/*
 * Result of migrating one alert: the old definition's GUID as a string, the old name, a nullable
 * new alert ID, a result code and an array of messages.
 */
using System.Runtime.Serialization;


namespace ValteMex.Orion.Core.Models.Alerting
{
	[DataContract(Name = "AlertMigrationResult")]
	public class AlertMigrationResult
	{
		[DataMember]
		public string OldAlertDefinitionIdGuid { get; set; }

		[DataMember]
		public string OldAlertName { get; set; }

		[DataMember]
		public int? NewAlertId { get; set; }

		[DataMember]
		public AlertMigrationCode ResultCode { get; set; }

		[DataMember]
		public AlertMigrationMessage[] Messages { get; set; }
	}
}
