namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using ValteMex.Orion.Core.Models.Enums;

    /// <summary>
    /// Describes the progress information of running discovery job
    /// </summary>
    [DataContract(Name = "OrionDiscoveryJobProgressInfo", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class OrionDiscoveryJobProgressInfo
    {
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        [DataMember]
        public DiscoveryComplexStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the profile ID.
        /// </summary>
        /// <value>The profile ID.</value>
        [DataMember]
        public int? ProfileID { get; set; }

        /// <summary>
        /// Gets or sets the total hop count.
        /// </summary>
        /// <value>The total hop count.</value>
        [DataMember]
        public int TotalHopCount { get; set; }

        /// <summary>
        /// Gets or sets the hop number.
        /// </summary>
        /// <value>The hop number.</value>
        [DataMember]
        public int HopNumber { get; set; }

        /// <summary>
        /// Gets total progress of finished tasks for one hop
        /// </summary>
        public int TotalPrimary
        {
            get
            {
                // Each element costs 10 units per hop, which is 3 detection + 6 inventory + 1
                // processing, over TotalHopCount + 1 hops. Example: 2 hops and 5 elements give 3 *
                // 50 = 150.
                return ((this.TotalHopCount + 1) 
                            * (this.TotalElementCount * 10)); 
            }
        }

        /// <summary>
        /// Gets count of finished tasks
        /// </summary>
        public int Primary
        {
            get
            {
                // Counts progress in the current hop plus 10 units per element for each earlier
                // hop. Example: HopNumber 1, Inventory, 5 total, 2 processed gives 2*6 + 5*3 +
                // 1*50 = 77.
                int taskCount = 0;
                
                // Any phase not listed adds nothing for the current hop.
                switch (this.Status.Phase)
                {
                    case DiscoveryPhase.Detection:
                        taskCount = this.ProcessedElementCount * this.detectionLength;
                        break;
                    case DiscoveryPhase.Inventory:
                        // some objects hit detection phase_^, so calculate detection progress for them
                        taskCount = (this.ProcessedElementCount * this.inventoryLength) + (this.TotalElementCount * this.detectionLength);
                        break;
                    case DiscoveryPhase.Processing:
                        
                        // some objects completed inventory phase, so calculate inventory progress for them
                        taskCount = (this.ProcessedElementCount * this.processingLength) + (this.TotalElementCount * (this.detectionLength + this.inventoryLength));
                        break;
            }
                
                return (taskCount + (this.HopNumber * (this.TotalElementCount * 10)));
            }
        }

        /// <summary>
        /// These three must add up to the hard-coded 10 in TotalPrimary and Primary. As data
        /// members, they take their values from the serialized data on deserialization rather than
        /// from these initializers.
        /// </summary>
        [DataMember] 
        private readonly int detectionLength = 3;

        [DataMember]
        private readonly int inventoryLength = 6;

        [DataMember]
        private readonly int processingLength = 1;

        /// <summary>
        /// Gets total number of discovered elements
        /// </summary>
        [DataMember]
        public int TotalElementCount { get; set; }

        /// <summary>
        /// Gets or sets the completed element count.
        /// </summary>
        /// <value>The completed element count.</value>
        [DataMember]
        public int ProcessedElementCount { get; set; }

        /// <summary>
        /// Gets or sets the processing element count.
        /// </summary>
        /// <value>The processing element count.</value>
        /// <remarks>represents element count from hop 0 to N-1</remarks>
        [DataMember]
        public int ProcessingElementCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [canceled by user].
        /// </summary>
        /// <value><c>true</c> if [canceled by user]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool CanceledByUser { get; set; }

        /// <summary>
        /// Gets or sets the ICMP packets sent.
        /// </summary>
        /// <value>The ICMP packets sent.</value>
        [DataMember]
        public int ICMPPacketsSent { get; set; }

        /// <summary>
        /// Gets or sets the ICMP packet received.
        /// </summary>
        /// <value>The ICMP packet received.</value>
        [DataMember]
        public int ICMPPacketsReceived { get; set; }

        /// <summary>
        /// Gets or sets the SNMP packets sent.
        /// </summary>
        /// <value>The SNMP packets sent.</value>
        [DataMember]
        public int SNMPPacketsSent { get; set; }

        /// <summary>
        /// Gets or sets the SNMP packets received.
        /// </summary>
        /// <value>The SNMP packets received.</value>
        [DataMember]
        public int SNMPPacketsReceived { get; set; }

        /// <summary>
        /// Gets or sets the number of WMI packets sent.
        /// </summary>
        /// <value>Number of WMI packets sent.</value>
        [DataMember]
        public int WMIPacketsSent { get; set; }

        /// <summary>
        /// Gets or sets the number of WMI packets received.
        /// </summary>
        /// <value>Number of WMI packets received.</value>
        [DataMember]
        public int WMIPacketsReceived { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="OrionDiscoveryJobProgressInfo"/> is starting.  This indicates that the webservice job has
        /// not yet started to be processed at the first instantiation point upon starting
        /// </summary>
        [DataMember]
        public bool Starting { get; set; }

        /// <summary>
        /// Gets dictionary of discovered netobjects.
        /// </summary>
        public Dictionary<string, int> DiscoveredNetObjects
        {
            get
            {
                // Deserialization can leave the field null, so the dictionary is created on first
                // access.
                if (this.discoveredNetObjects == null)
                {
                    this.discoveredNetObjects = new Dictionary<string, int>();
                }

                return this.discoveredNetObjects;
            }
        }

        [DataMember]
        private Dictionary<string, int> discoveredNetObjects;

        /// <summary>
        /// Gets or sets the name of the end point.
        /// </summary>
        /// <value>The name of the end point.</value>
        [DataMember]
        public string EndPointName { get; set; }

        /// <summary>
        /// OrionDiscoveryJobProgressInfo constructor.
        /// Used only for backward compability and when serializing job progress info to file.
        /// </summary>
        public OrionDiscoveryJobProgressInfo()
        {
            this.Starting = false;
            this.Status = new DiscoveryComplexStatus(DiscoveryStatus.Unknown, string.Empty);
            this.ProfileID = null;
            this.TotalElementCount = 0;
            this.ProcessedElementCount = 0;
            this.ProcessingElementCount = 0;
            this.EndPointName = string.Empty;
        }

        /// <summary>
        /// Increases count for a discovered object
        /// </summary>
        /// <param name="objectName">name of a discovered object</param>
        /// <param name="increaseCount">value representing count change</param>
        public void IncreaseDiscoveredObjectsCount(string objectName, int increaseCount)
        {
            // A null or empty name throws. A negative increaseCount is not checked and lowers the
            // count.
            if (string.IsNullOrEmpty(objectName))
            {
                throw new InvalidOperationException("Unable to update count for null empty net object");
            }

            if (this.DiscoveredNetObjects.ContainsKey(objectName))
            {
                this.DiscoveredNetObjects[objectName] = this.DiscoveredNetObjects[objectName] + increaseCount;        
            }
            else
            {
                // The first report for a name sets its count to increaseCount.
                this.DiscoveredNetObjects[objectName] = increaseCount;
            }
        }
    }
}
