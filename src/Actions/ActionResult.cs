/*
 * Data-contract result of running an action, holding its status and an error message.
 */
using System;
using System.Runtime.Serialization;
namespace ValteMex.Orion.Core.Models.Actions
{
    [DataContract(Name="ActionResult")]
    public sealed class ActionResult
    {
        [DataMember]
        public ActionStatus Status { get; set; }
        [DataMember]
        public String ErrorMessage { get; set; }
        /// <summary>
        /// A null ErrorMessage formats as empty text after "Error message: ".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Status: {0}, Error message: {1}", this.Status, this.ErrorMessage);
        }
    }
}
