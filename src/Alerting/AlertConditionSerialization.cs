/*
 * Abstract data-contract base for alert conditions; the protected constructor means only derived
 * types can create instances.
 */
using System;

using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace ValteMex.Orion.Core.Models.Alerting
{
    /// <summary>
    /// Serializable version of AlertCondition
    /// </summary>
    [DataContract]
    public abstract class AlertCondition
    {
        protected AlertCondition() { }
    }
}
