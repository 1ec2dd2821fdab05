/*
 * Discovery result for one profile that keeps an obsolete list of discovery nodes next to the
 * plugin results inherited from the base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ValteMex.Orion.Core.Models.Discovery;
using ValteMex.Logging;


namespace ValteMex.Orion.Core.Models.OldDiscoveryModels
{
    [Serializable]
	[DataContract(Name = "DiscoveryResult", Namespace = "http://schemas.valtemex.com/2008/Orion")]
    public class DiscoveryResult : DiscoveryResultBase
    {
        [DataMember]
		[Obsolete("LS DIscovery", false)]
        public List<DiscoveryNode> DiscoveryNodes { get; set; }

        public DiscoveryResult(int profileID)
        {
            ProfileID = profileID;
            DiscoveryNodes = new List<DiscoveryNode>();
        }

        /// <summary>
        /// Copies the profile, the engine and the duplicate flag, but starts with an empty node
        /// list; the implicit base constructor gives the copy its own new, empty plugin results.
        /// </summary>
        public DiscoveryResult(DiscoveryResult result)
        {
            ProfileID = result.ProfileID;
            EngineId = result.EngineId;
            DuplicateNodesFromOtherPollingEngines = result.DuplicateNodesFromOtherPollingEngines;
            DiscoveryNodes = new List<DiscoveryNode>();
        }

        public override string ToString()
        {
            return String.Format("ProfileID={0}, DiscoveryNodes={1}", ProfileID, DiscoveryNodes);
        }
    }
}
