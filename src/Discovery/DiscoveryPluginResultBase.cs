/*
 * Abstract result of one discovery plugin run, carrying the profile id and plugin type name, with
 * subclasses supplying the discovered objects and a filtered copy. Two virtual hooks have defaults
 * here: the licensing check always allows import, and the prerequisites are the core plugin
 * results found among those passed in.
 */
namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ValteMex.Orion.Core.Models.DiscoveredObjects;
    using ValteMex.Orion.Core.Models.Interfaces;

    /// <summary>
    /// Class defining what the discovery plugin result is.
    /// </summary>
    [Serializable]
    public abstract class DiscoveryPluginResultBase
    {
        [System.Runtime.Serialization.DataMember]
        public int? ProfileId { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string PluginTypeName { get; set; }

        public DiscoveryPluginResultBase()
        {
            this.ProfileId = null;
        }

        public DiscoveryPluginResultBase(DiscoveryPluginResultBase source)
        {
            this.ProfileId = source.ProfileId;
            this.PluginTypeName = source.PluginTypeName;
        }

        /// <summary>
        /// Gets collection of discovered objects
        /// </summary>
        /// <returns>collection of discovered objects</returns>
        public abstract IEnumerable<IDiscoveredObject> GetDiscoveredObjects();

        public abstract DiscoveryPluginResultBase GetFilteredPluginResult();

        /// <summary>
        /// Default passes any counts: it returns true with an empty info list and ignores both
        /// dictionaries.
        /// </summary>
        public virtual bool CheckLicensingStatusForImport(Dictionary<string, int> elementCounts, Dictionary<string, int> elementMaxCounts, out List<ElementLicenseInfo> elementInfos)
        {
            elementInfos = new List<ElementLicenseInfo>();
            return true;
        }

        public virtual IEnumerable<DiscoveryPluginResultBase> GetPrerequisites(IEnumerable<DiscoveryPluginResultBase> pluginResults)
        {
            // Keeps only CoreDiscoveryPluginResult items as an array snapshot: from one core
            // result and two others it returns a one-item array; a null argument makes OfType
            // throw ArgumentNullException.
            return pluginResults.OfType<CoreDiscoveryPluginResult>().ToArray();
        }
    }
}
