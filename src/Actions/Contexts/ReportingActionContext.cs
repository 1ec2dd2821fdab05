/*
 * Action context for reporting: the environment type is fixed to Reporting, and the context
 * carries an account ID, a website ID and URL lists grouped by key, all serialized as data
 * members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions.Contexts
{
	[DataContract(Name = "ReportingActionContext", Namespace = "http://schemas.valtemex.com/2008/Orion")]
	public class ReportingActionContext : ActionContextBase
	{
		/// <summary>
		/// Only the getter is overridden, and the base property is not a data member, so after
		/// deserialization the value comes from the type itself and is always Reporting.
		/// </summary>
		public override ActionEnviromentType EnviromentType { get { return ActionEnviromentType.Reporting; } }

		[DataMember]
		public Dictionary<string,List<string>> UrlsGroupedByLeftPart{ get; set; }

		[DataMember]
		public string AccountID{ get; set; }

        [DataMember]
        public int WebsiteID { get; set; }

		public override string ToString()
		{
			return String.Format("EnviromentType: {0}, for Account {1}", EnviromentType, AccountID);
		}
	}
}
