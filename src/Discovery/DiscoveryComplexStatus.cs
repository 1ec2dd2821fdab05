namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using ValteMex.Orion.Core.Models.Enums;

    /// <summary>
    /// Compound structure representing complex status during Discovery.
    /// </summary>
    [Serializable]
    public struct DiscoveryComplexStatus
    {
        /// <summary>
        /// Discovery status.
        /// </summary>
        public DiscoveryStatus Status;

        /// <summary>
        /// Discovery status description.
        /// </summary>
        public string Description;

        /// <summary>
        /// Discovery phase.
        /// </summary>
        public DiscoveryPhase Phase;

        /// <summary>
        /// Constructor of DiscoveryComplexStatus.
        /// </summary>
        public DiscoveryComplexStatus(DiscoveryStatus status, string description)
            : this(status, description, DiscoveryPhase.Unknown)
        {   
        }

        /// <summary>
        /// Constructor of DiscoveryComplexStatus.
        /// </summary>
        public DiscoveryComplexStatus(DiscoveryStatus status, string description, DiscoveryPhase phase)
        {            
            // Fields are public and the struct is copied by value, so changing a copy never
            // reaches the original. A default instance has a null Description.
            this.Status = status;
            this.Phase = phase;
            this.Description = description;
        }

        /// <summary>
        /// This method returns string containing string representation of discovery status and its description in format "Status - Description".
        /// </summary>
        /// <returns>String containing Status and Description.</returns>
        public override string ToString()
        {
            // Phase is left out of the text. A null Description formats as empty, leaving the text
            // ending in " - ".
            return string.Format("{0} - {1}", this.Status, this.Description);
        }
    }
}
