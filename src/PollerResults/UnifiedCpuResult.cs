using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.PollerResults
{
    /// <summary>
    /// Class that provides a container for CPU loading info result.
    /// </summary>
    [DataContract(Name = "UnifiedCpuResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class UnifiedCpuResult
    {
        /// <summary>
        /// Property holdsd the list of the CPU loading values that can be returned
        /// by an intance of this object.
        /// </summary>
        [DataMember]
        public List<int> CpuLoad { get; private set; }

        /// <summary>
        /// Constructs a new instance of the <see cref="UnifiedCpuResult"/> and initializes
        /// the internal structure.
        /// </summary>
        public UnifiedCpuResult()
        {
            // The list starts empty. With its private setter, callers fill the list rather than
            // replace it.
            CpuLoad = new List<int>();
        }

    }
}
