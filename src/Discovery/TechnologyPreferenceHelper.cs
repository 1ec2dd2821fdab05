namespace ValteMex.Orion.Core.Models.Discovery
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using ValteMex.Orion.Core.Models.DiscoveredObjects;
    using ValteMex.Orion.Core.Models.Enums;
    using ValteMex.Orion.Core.Models.Interfaces;
    using ValteMex.Logging;

    /// <summary>
    /// Chooses the correct preferred protocol used during job scheduling. The order of the selected protocols is determined by the execution order (index number) of each plugin.
    /// </summary>
    public class TechnologyPreferenceHelper
    {     
        private Dictionary<string, int> protocols;

        /// <summary>
        /// Constructor for TechnologyPreferenceHelper.
        /// </summary>
        /// <param name="protocolTypes">List of Types implementing IDiscoveredProtocols.</param>
        public TechnologyPreferenceHelper(List<Type> protocolTypes)
        {
            if (protocolTypes == null)
            {
                throw new ArgumentNullException("protocolTypes");
            }

            // Priority is the position in protocolTypes, starting at 0. A type not implementing
            // IDiscoveredProtocol throws InvalidOperationException. A repeated FullName throws
            // ArgumentException from Dictionary.Add.
            this.protocols = new Dictionary<string, int>();
            int index = 0;
            protocolTypes.ForEach(t => AddProtocol(t, index++));
        }

        private void AddProtocol(Type t, int priority)
        {
            if (!typeof(IDiscoveredProtocol).IsAssignableFrom(t))
            {
                throw new InvalidOperationException(
                    string.Format("Type {0} is not derived from {1}", t, typeof(IDiscoveredProtocol)));
            }

            // Entries are keyed by FullName, so types with the same full name share one entry.
            this.protocols.Add(t.FullName, priority);
        }

        /// <summary>
        /// Orders protocols accordinig to the settings done in constructor.
        /// </summary>
        /// <param name="protocolsToOrder">list of protocols to be ordered</param>
        /// <returns>ordered list of protocols</returns>
        public List<IDiscoveredProtocol> OrderProtocols(IEnumerable<IDiscoveredProtocol> protocolsToOrder)
        {
            // Known protocols come first in ascending priority, and unknown ones follow in input
            // order. Example: with A=0 and B=1, input [x, B, A] gives [A, B, x].
            var sortedProtocols = new List<KeyValuePair<int, IDiscoveredProtocol>>();
            var notSortedProtocols = new List<IDiscoveredProtocol>();

            protocolsToOrder.ToList().ForEach(p =>
                {
                    // Only the exact runtime type counts, so a subclass of a listed type is
                    // treated as unknown.
                    string pType = p.GetType().FullName;
                    if (!this.protocols.ContainsKey(pType))
                    {
                        notSortedProtocols.Add(p);
                    }
                    else
                    {
                        sortedProtocols.Add(new KeyValuePair<int, IDiscoveredProtocol>(this.protocols[pType], p));
                    }
                });

            // OrderBy is stable, so protocols of the same type keep their input order.
            var ordered = sortedProtocols.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToList();
            ordered.AddRange(notSortedProtocols);

            return ordered;
        }
    }
}
