/*
 * Context objects handed to actions. Subclasses override the environment type, and the KnownType
 * attributes let the data contract serializer accept the reporting and alerting subclasses where
 * the base is declared.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions.Contexts
{
	[KnownType(typeof(ReportingActionContext))]
	[KnownType(typeof(AlertingActionContext))]
	[DataContract]
	public class ActionContextBase
	{
		public virtual ActionEnviromentType EnviromentType{ get; set; }
	}

	[DataContract(Name = "AlertContext", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class AlertContext
	{
		[DataMember]
		public string AlertName{ get; set; }

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
