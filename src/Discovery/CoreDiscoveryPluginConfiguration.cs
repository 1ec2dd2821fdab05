namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using ValteMex.Orion.Core.Models.Credentials;
    using ValteMex.Orion.Core.Models.Interfaces;

    /// <summary>
    /// Configuration description for discovery plugin.
    /// </summary>
    [DataContract(Name = "CoreDiscoveryPluginConfiguration", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class CoreDiscoveryPluginConfiguration : DiscoveryPluginConfigurationBase, ICredentialStorage
    {
        /// <summary>
        /// Value for default WMI Retries.
        /// </summary>
        public static readonly int WmiRetriesDefaultValue = 1;

        /// <summary>
        /// Value for default WMI RetryInterval.
        /// </summary>
        public static readonly TimeSpan WmiRetryIntervalDefaultValue = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Both keys and values are ints. SortedList keeps keys ordered and rejects a duplicate key
        /// on Add.
        /// </summary>
        [DataMember]
        public SortedList<int, int> SharedCredentials { get; set; }

        [DataMember]
        public SerializableCredentialList Credentials { get; set; }

        /// <summary>
        /// Gets the value indicating ip addresses which will be scanned
        /// </summary>
        [DataMember]
        public List<IPAddressRange> AddressRange { get; set; }

        /// <summary>
        /// Gets the value indicating subnet which will be scanned
        /// </summary>
        [DataMember]
        public List<Subnet> SubnetList { get; set; }

        /// <summary>
        /// Gets the value indicating netobject which will be scanned. 
        /// </summary>
        [DataMember]
        public List<string> BulkList { get; set; }

        /// <summary>
        /// Gets or sets the WMI retry interval.
        /// </summary>
        /// <value>The WMI retry interval.</value>
        [DataMember]
        public TimeSpan WmiRetryInterval { get; set; }

        /// <summary>
        /// Gets or sets the WMI retries.
        /// </summary>
        /// <value>The WMI retries.</value>
        [DataMember]
        public int WmiRetries { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is back.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is back; otherwise, <c>false</c>.
        /// </value>
        public bool IsBack { get; set; }

        /// <summary>
        /// CoreNetObjecDiscoveryConfiguration constructor
        /// </summary>
        public CoreDiscoveryPluginConfiguration()
        {
            // Every collection starts empty rather than null, and the WMI settings take the shared
            // defaults.
            this.SharedCredentials = new SortedList<int, int>();
            this.Credentials = new SerializableCredentialList();
            this.AddressRange = new List<IPAddressRange>();
            this.SubnetList = new List<Subnet>();
            this.BulkList = new List<string>();
            this.WmiRetries = WmiRetriesDefaultValue;
            this.WmiRetryInterval = WmiRetryIntervalDefaultValue;
        }

        /// <summary>
        /// DataContractSerializer does not run the constructor, so the defaults are set here before
        /// members are read. A payload lacking WmiRetries or WmiRetryInterval then keeps 1 and 10
        /// seconds instead of 0 and zero.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializing(StreamingContext context)
        {
            this.WmiRetries = WmiRetriesDefaultValue;
            this.WmiRetryInterval = WmiRetryIntervalDefaultValue;
        }

        public IEnumerable<int> GetCredentialList()
        {
            if (this.Credentials != null)
            {
                // Credentials without an ID are dropped. ToArray snapshots the IDs, so later
                // changes to Credentials do not alter the returned sequence.
                return this.Credentials.Select(item => item.ID).Where(item => item.HasValue).Select(item => item.Value).ToArray();
            }
            // A null Credentials list yields an empty sequence, never null.
            return Enumerable.Empty<int>();
        }
    }
}
