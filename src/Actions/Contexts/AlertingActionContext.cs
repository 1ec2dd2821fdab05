/*
 * Action context for the alerting environment, carrying the execution mode, the target entity's
 * type and URI, and the alert details, all as data-contract members.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.Actions.Contexts
{
    [DataContract(Name = "AlertingActionContext", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class AlertingActionContext : ActionContextBase
    {
        /// <summary>
        /// Sets the environment to Alerting and creates an empty AlertContext, so AlertContext is
        /// not null right after construction.
        /// </summary>
        public AlertingActionContext( ) : base( )
        {
            EnviromentType = ActionEnviromentType.Alerting;
            AlertContext = new AlertContext( );
        }
        [DataMember]
        public ActionExecutionModeType ExecutionMode { get; set; }

        /// <summary>
        /// Marked as a data member here, so the environment value is serialized with this context.
        /// </summary>
        [DataMember]
        public override ActionEnviromentType EnviromentType {
            get; set;
        }
        [DataMember]
        public String EntityType { get; set; }
        [DataMember]
        public String EntityUri { get; set; }
        [DataMember]
        public AlertContext AlertContext { get; set; }
        public override string ToString()
        {
            return string.Format("EnviromentType: {0}, ExecutionMode: {1}", EnviromentType, ExecutionMode);
        }
    }
}
