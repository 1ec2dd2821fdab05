/*
 * A memory poll result with total and used amounts and an optional utilization. The constructor
 * starts both amounts at -2 rather than 0 and leaves utilization null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.PollerResults
{
    [Serializable]
    [DataContract(Name = "UnifiedMemoryResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class UnifiedMemoryResult
    {
        [DataMember]
        public double TotalMemory { get; set; }

        [DataMember]
        public double UsedMemory { get; set; }

        [DataMember]
        public double? MemoryUtilization { get; set; }

        public UnifiedMemoryResult()
        {
            TotalMemory = -2;
            UsedMemory = -2;
            MemoryUtilization = null;
        }
    }
}
