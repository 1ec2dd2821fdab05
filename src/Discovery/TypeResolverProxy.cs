/*
 * Resolves assembly-qualified type names to Type objects. Successful lookups are cached in a
 * process-wide dictionary guarded by a single lock, so a repeated name skips resolution.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using ValteMex.Common;
using ValteMex.Logging;

namespace ValteMex.Orion.Core.Models.Discovery
{
    static class TypeResolverProxy
    {
        private static readonly Log log = new Log();
        [NotNull] private static readonly Dictionary<string, Type> cache = new Dictionary<string, Type>();
        [NotNull] private static readonly object cacheLock = new object();

        public static Type GetTypeByAssemblyQualifiedName([NotNull] string typeDescription)
        {
            lock (cacheLock)
            {
                Type type;
                if (cache.TryGetValue(typeDescription, out type))
                    return type;

                // Failed resolutions are not cached, so each request for an unresolvable name
                // repeats the lookup and logs the error again, all while the lock is held.
                var resolvedType = TypeHelper.GetType(typeDescription, false, false);
                if (resolvedType != null)
                {
                    cache[typeDescription] = resolvedType;
                    return resolvedType;
                }

                log.ErrorFormat("Cannot load type {0}", typeDescription);
                return null;
            }
        }
    }
}
