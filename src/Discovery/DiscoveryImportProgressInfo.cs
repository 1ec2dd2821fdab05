namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;

    /// <summary>
    /// Container for infomation about progress of Discovery Import action.
    /// </summary>
    [DataContract(Name = "DiscoveryImportProgressInfo", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    [Serializable]
    public class DiscoveryImportProgressInfo
    {
        /// <summary>
        /// Gets or sets true if import of discovered objects already finished.
        /// </summary>
        [DataMember]
        public bool Finished { get; set; }

        /// <summary>
        /// Gets or sets overall progress from 0.0 to 1.0.
        /// </summary>
        [DataMember]
        public double OverallProgress { get; set; }

        /// <summary>
        /// Gets or sets current phase progress from 0.0 to 1.0.
        /// </summary>
        [DataMember]
        public double PhaseProgress { get; set; }

        /// <summary>
        /// Gets or sets current phase name.
        /// </summary>
        [DataMember]
        public string PhaseName { get; set; }

        /// <summary>
        /// Gets or sets current log text.
        /// </summary>
        [DataMember]
        public string NewLogText
        {
            // Each read builds a new string from the whole log.
            get { return this.LogBuilder.ToString(); }
            // This replaces the builder rather than appending, so text added earlier through
            // LogBuilder is lost. A null value gives an empty builder. During deserialization this
            // setter is what creates LogBuilder, since the constructor does not run.
            set { this.LogBuilder = new StringBuilder(value); }
        }

        /// <summary>
        /// Gets StringBuilder with progress log.
        /// </summary>
        [IgnoreDataMember]
        public StringBuilder LogBuilder { get; private set; }

        public DiscoveryImportProgressInfo()
        {
            this.Finished = false;
            this.OverallProgress = 0.0;
            this.PhaseProgress = 0.0;
            this.PhaseName = string.Empty;
            this.LogBuilder = new StringBuilder();
        }

        public DiscoveryImportProgressInfo(DiscoveryImportProgressInfo source)
        {
            this.Finished = source.Finished;
            this.OverallProgress = source.OverallProgress;
            this.PhaseProgress = source.PhaseProgress;
            this.PhaseName = source.PhaseName;
            // The copy gets its own builder, so appending to one log never changes the other.
            this.LogBuilder = new StringBuilder(source.LogBuilder.ToString());
        }
    }
}
